// Stand-in for Mono.Android's Android.Widget.BaseAdapter (Android host; see README "Stand-ins").
using System;
using Android.Runtime;
using Android.Views;

namespace Android.Widget {
	/// <summary>A list adapter; a change is told to whatever list watches it.</summary>
	[Register ("android/widget/BaseAdapter", DoNotGenerateAcw = true)]
	public abstract class BaseAdapter : Java.Lang.Object {
		public abstract int Count { get; }

		public abstract Java.Lang.Object GetItem (int position);

		public abstract long GetItemId (int position);

		public virtual int GetItemViewType (int position) => 0;

		public abstract View GetView (int position, View convertView, ViewGroup parent);

		internal event EventHandler DataSetChanged;

		public virtual void NotifyDataSetChanged () => DataSetChanged?.Invoke (this, EventArgs.Empty);
	}
}
