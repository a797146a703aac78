// Stand-in for AndroidX RecyclerView's AndroidX.RecyclerView.Widget.RecyclerView with its Adapter and ViewHolder (Android host; see README "Stand-ins").
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.RecyclerView.Widget {
	/// <summary>
	/// A list: it plays Android's part with its adapter, making and binding a holder for each item
	/// (all of them, as nothing is measured to tell which show) whenever the adapter is set or
	/// tells of a change; the items' views are its children.
	/// </summary>
	[Register ("androidx/recyclerview/widget/RecyclerView", DoNotGenerateAcw = true)]
	public class RecyclerView : ViewGroup {
		Adapter adapter;

		protected RecyclerView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		public RecyclerView (Context context) : base (context) {}
		public RecyclerView (Context context, IAttributeSet attrs) : base (context, attrs) {}
		public RecyclerView (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) {}

		public virtual Adapter GetAdapter () => adapter;

		public virtual void SetAdapter (Adapter adapter)
		{
			if (this.adapter != null)
				this.adapter.Changed -= OnAdapterChanged;
			this.adapter = adapter;
			if (adapter != null)
				adapter.Changed += OnAdapterChanged;
			Populate ();
		}

		void OnAdapterChanged (object sender, EventArgs e) => Populate ();

		void Populate ()
		{
			RemoveAllViews ();
			if (adapter == null)
				return;
			for (var position = 0; position < adapter.ItemCount; position++) {
				var holder = adapter.OnCreateViewHolder (this, adapter.GetItemViewType (position));
				if (holder == null)
					continue;
				holder.BindingAdapterPosition = position;
				adapter.OnBindViewHolder (holder, position);
				AddView (holder.ItemView);
			}
		}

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

			/// <summary>The position of the item the holder was last bound to; -1 before that.</summary>
			public int BindingAdapterPosition { get; internal set; } = -1;
		}
	}
}
