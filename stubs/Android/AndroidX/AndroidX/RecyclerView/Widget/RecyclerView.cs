// Stand-in for AndroidX RecyclerView's AndroidX.RecyclerView.Widget.RecyclerView with its Adapter and ViewHolder (Android host; see README "Stand-ins").
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.RecyclerView.Widget {
	[Register ("androidx/recyclerview/widget/RecyclerView", DoNotGenerateAcw = true)]
	public class RecyclerView : ViewGroup {
		public RecyclerView (Context context) : base (context) {}
		public RecyclerView (Context context, IAttributeSet attrs) : base (context, attrs) {}
		public RecyclerView (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) {}

		/// <summary>An adapter; its changes are told to the list that shows it.</summary>
		[Register ("androidx/recyclerview/widget/RecyclerView$Adapter", DoNotGenerateAcw = true)]
		public abstract class Adapter : Java.Lang.Object {
			public abstract int ItemCount { get; }

			public virtual int GetItemViewType (int position) => 0;

			public abstract void OnBindViewHolder (ViewHolder holder, int position);

			public abstract ViewHolder OnCreateViewHolder (ViewGroup parent, int viewType);

			internal event EventHandler Changed;

			public void NotifyDataSetChanged () => Changed?.Invoke (this, EventArgs.Empty);

			public void NotifyItemRemoved (int position) => Changed?.Invoke (this, EventArgs.Empty);

			public void NotifyItemRangeInserted (int positionStart, int itemCount) => Changed?.Invoke (this, EventArgs.Empty);
		}

		[Register ("androidx/recyclerview/widget/RecyclerView$ViewHolder", DoNotGenerateAcw = true)]
		public abstract class ViewHolder : Java.Lang.Object {
			protected ViewHolder (View itemView) { ItemView = itemView ?? throw new ArgumentNullException (nameof (itemView)); }

			public View ItemView { get; }
		}
	}
}
