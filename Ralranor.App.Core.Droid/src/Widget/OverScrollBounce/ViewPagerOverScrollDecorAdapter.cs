/*
 * Tells the over-scroll decorator whether a ViewPager rests on its first or last page, using the
 * position and offset from the most recent OnPageScrolled callback.
 */
using Android.Views;
using System;
using static AndroidX.ViewPager.Widget.ViewPager;

namespace Ralranor.App.Core.Droid.Widget.OverScrollBounce
{
    /// <summary>
    /// Over scroll decorator adapter for a view pager. It takes care of edge effects for nested scrolling, i.e only if
    /// the pager hast reached its bounds
    /// </summary>
    public class ViewPagerOverScrollDecorAdapter : Java.Lang.Object, IOverScrollDecoratorAdapter, IOnPageChangeListener
    {
        protected AndroidX.ViewPager.Widget.ViewPager ViewPager;

        protected int LastPagerPosition;

        protected float LastPagerScrollOffset;

        public ViewPagerOverScrollDecorAdapter(AndroidX.ViewPager.Widget.ViewPager viewPager)
        {
            ViewPager = viewPager;
            // Registering here keeps the stored values current. Starting from CurrentItem with
            // offset 0 gives correct answers before any scroll happens.
            ViewPager.AddOnPageChangeListener(this);

            LastPagerPosition = ViewPager.CurrentItem;
            LastPagerScrollOffset = 0;
        }

        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {
            LastPagerPosition = position;
            LastPagerScrollOffset = positionOffset;
        }

        public void OnPageScrollStateChanged(int state)
        {
        }

        public void OnPageSelected(int position)
        {
        }
        public View GetView()
        {
            return ViewPager;
        }

        public bool IsInAbsoluteStart()
        {
            // Offsets under 0.05 count as settled: position 0 with offset 0.03 is the start, but
            // with 0.2 it is not.
            return LastPagerPosition == 0 && Java.Lang.Math.Abs(LastPagerScrollOffset) < 0.05f;
        }

        public bool IsInAbsoluteEnd()
        {
            // An adapter must be set. With 4 pages, the end means position 3 with an offset under
            // 0.05.
            return LastPagerPosition == ViewPager.Adapter.Count - 1 && Java.Lang.Math.Abs(LastPagerScrollOffset) < 0.05f;
        }

    }
}
