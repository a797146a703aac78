// Stand-in for AndroidX ViewPager2's AndroidX.ViewPager2.Widget.ViewPager2 and its OnPageChangeCallback (Android host; see README "Stand-ins").
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.ViewPager2.Widget {
	/// <summary>
	/// Keeps its adapter, settings and current page; a new current page (within the adapter's pages)
	/// is told to the page-change callbacks, as when the user swipes to it. No page is drawn.
	/// </summary>
	[Register ("androidx/viewpager2/widget/ViewPager2", DoNotGenerateAcw = true)]
	public sealed class ViewPager2 : ViewGroup {
		readonly List<OnPageChangeCallback> callbacks = new List<OnPageChangeCallback> ();
		int currentItem;

		public ViewPager2 (Context context) : base (context) {}
		public ViewPager2 (Context context, IAttributeSet attrs) : base (context, attrs) {}

		public RecyclerView.Widget.RecyclerView.Adapter Adapter { get; set; }

		public bool UserInputEnabled { get; set; } = true;

		public int OffscreenPageLimit { get; set; } = -1;

		public int CurrentItem {
			get => currentItem;
			set {
				var count = Adapter?.ItemCount ?? 0;
				if (count <= 0)
					return;
				var item = Math.Max (0, Math.Min (value, count - 1));
				if (item == currentItem)
					return;
				currentItem = item;
				foreach (var callback in callbacks.ToArray ())
					callback.OnPageSelected (item);
			}
		}

		public void RegisterOnPageChangeCallback (OnPageChangeCallback callback) => callbacks.Add (callback);

		[Register ("androidx/viewpager2/widget/ViewPager2$OnPageChangeCallback", DoNotGenerateAcw = true)]
		public abstract class OnPageChangeCallback : Java.Lang.Object {
			public virtual void OnPageSelected (int position) {}
		}
	}
}
