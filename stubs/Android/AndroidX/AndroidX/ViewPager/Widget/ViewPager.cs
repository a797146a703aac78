// Stand-in for AndroidX ViewPager's AndroidX.ViewPager.Widget.ViewPager and PagerAdapter (Android host; see README "Stand-ins").
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.ViewPager.Widget {
	/// <summary>Keeps its adapter, current page and page-change listeners.</summary>
	[Register ("androidx/viewpager/widget/ViewPager", DoNotGenerateAcw = true)]
	public class ViewPager : ViewGroup {
		readonly List<IOnPageChangeListener> listeners = new List<IOnPageChangeListener> ();

		public ViewPager (Context context) : base (context) {}
		public ViewPager (Context context, IAttributeSet attrs) : base (context, attrs) {}

		public virtual PagerAdapter Adapter { get; set; }

		/// <summary>
		/// Setting it only stores the page: no listener added through AddOnPageChangeListener is
		/// ever called, unlike ViewPager, which reports OnPageSelected.
		/// </summary>
		public virtual int CurrentItem { get; set; }

		public virtual void AddOnPageChangeListener (IOnPageChangeListener listener) => listeners.Add (listener);

		[Register ("androidx/viewpager/widget/ViewPager$OnPageChangeListener", "", "AndroidX.ViewPager.Widget.ViewPager/IOnPageChangeListenerInvoker")]
		public interface IOnPageChangeListener : IJavaObject {
			void OnPageScrolled (int position, float positionOffset, int positionOffsetPixels);
			void OnPageScrollStateChanged (int state);
			void OnPageSelected (int position);
		}
	}

	[Register ("androidx/viewpager/widget/PagerAdapter", DoNotGenerateAcw = true)]
	public abstract class PagerAdapter : Java.Lang.Object {
		public abstract int Count { get; }
	}
}
