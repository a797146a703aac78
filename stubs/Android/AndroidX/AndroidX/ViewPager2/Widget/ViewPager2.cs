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
	/// is told to the page-change callbacks, as when the user swipes to it. In the layout pass of a
	/// frame a fragment adapter's current page is shown: made and added to the adapter's fragment
	/// manager the first time; the current page's view is the pager's one child. No page is drawn.
	/// </summary>
	[Register ("androidx/viewpager2/widget/ViewPager2", DoNotGenerateAcw = true)]
	public sealed class ViewPager2 : ViewGroup {
		readonly List<OnPageChangeCallback> callbacks = new List<OnPageChangeCallback> ();
		readonly Dictionary<int, AndroidX.Fragment.App.Fragment> pages = new Dictionary<int, AndroidX.Fragment.App.Fragment> ();
		RecyclerView.Widget.RecyclerView.Adapter adapter;
		int currentItem;

		public ViewPager2 (Context context) : base (context) {}
		public ViewPager2 (Context context, IAttributeSet attrs) : base (context, attrs) {}

		public RecyclerView.Widget.RecyclerView.Adapter Adapter {
			get => adapter;
			set {
				if (adapter != null)
					adapter.Changed -= OnAdapterChanged;
				adapter = value;
				if (adapter != null)
					adapter.Changed += OnAdapterChanged;
			}
		}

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

		void OnAdapterChanged (object sender, EventArgs e)
		{
			var count = adapter.ItemCount;
			foreach (var position in new List<int> (pages.Keys))
				if (position >= count)
					pages.Remove (position);
			currentItem = Math.Max (0, Math.Min (currentItem, count - 1));
		}

		internal override void DispatchLayout ()
		{
			ShowPage ();
			base.DispatchLayout ();
		}

		void ShowPage ()
		{
			if (adapter is not AndroidX.ViewPager2.Adapter.FragmentStateAdapter fragments || currentItem >= adapter.ItemCount)
				return;
			if (pages.TryGetValue (currentItem, out var page)) {
				if (page?.View != null && GetChildAt (0) != page.View) {
					RemoveAllViews ();
					AddView (page.View);
				}
				return;
			}
			RemoveAllViews ();
			page = pages [currentItem] = fragments.CreateFragment (currentItem);
			if (page != null)
				fragments.FragmentManager.Add (page, this);
		}

		public void RegisterOnPageChangeCallback (OnPageChangeCallback callback) => callbacks.Add (callback);

		[Register ("androidx/viewpager2/widget/ViewPager2$OnPageChangeCallback", DoNotGenerateAcw = true)]
		public abstract class OnPageChangeCallback : Java.Lang.Object {
			public virtual void OnPageSelected (int position) {}
		}
	}
}
