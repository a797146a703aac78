using Android.Content;
using Android.Graphics;
using Android.Views;
using Xamarin.Essentials;
using System;
using Math = System.Math;

namespace Ralranor.App.Core.Droid.Widget.OverScrollBounce
{
    /// <summary>
    /// Decorates a view to display an over scroll effect on touch events, which just translates the content within view
    /// to emulate on-device over-scroll with bounce effect for Android versions older than Android S (12)
    /// </summary>
    public class VerticalOverScrollBounceEffectDecorator : OverScrollBounceEffectDecoratorBase
    {
        public VerticalOverScrollBounceEffectDecorator(IOverScrollDecoratorAdapter viewAdapter) : this(viewAdapter, DEFAULT_DECELERATE_FACTOR, DEFAULT_TOUCH_DRAG_MOVE_RATIO_FWD, DEFAULT_TOUCH_DRAG_MOVE_RATIO_BCK) { }

        public VerticalOverScrollBounceEffectDecorator(IOverScrollDecoratorAdapter viewAdapter, float decelerateFactor, float touchDragRatioFwd, float touchDragRatioBck) : base(viewAdapter, decelerateFactor, touchDragRatioFwd, touchDragRatioBck) { }

        /// <summary>
        /// Called by the base class to get the vertical animation state; returns a new instance on
        /// every call.
        /// </summary>
        protected override AnimationAttributes CreateAnimationAttributes()
        {
            return new AnimationAttributesVertical();
        }

        /// <summary>
        /// Called by the base class to get the vertical motion state; returns a new instance on
        /// every call.
        /// </summary>
        protected override MotionAttributes CreateMotionAttributes()
        {
            return new MotionAttributesVertical();
        }

        /// <summary>
        /// Only the Y translation moves, so the bounce shows as a vertical shift of the content.
        /// </summary>
        protected override void TranslateView(View view, float offset)
        {
            view.TranslationY = offset;
        }

        protected override void TranslateViewAndEvent(View view, float offset, MotionEvent e)
        {
            view.TranslationY = offset;
            e.OffsetLocation(offset - e.GetY(0), 0);
        }

        protected class MotionAttributesVertical : MotionAttributes
        {
            /// <summary>
            /// Returns false when the gesture can't be judged vertical. The base class then does
            /// not start an over-scroll from this event.
            /// </summary>
            public override bool Init(View view, MotionEvent e)
            {
                if (e.HistorySize == 0)
                {//need at least one old point to compare new one to
                    return false;
                }
                // This compares the current Y with the oldest historical sample of the first
                // pointer. For example, a Y of 120 against a stored 100 gives a delta of +20,
                // which means a downward drag.
                float delta = e.GetY(0) - e.GetHistoricalY(0, 0);
                // When the horizontal movement is larger than the vertical one, the gesture is
                // treated as horizontal and left to the content. A tie counts as vertical.
                if (Math.Abs(e.GetX(0) - e.GetHistoricalX(0, 0)) > Math.Abs(delta))
                {//exceeding diagonal threshold, lock in e.g. recycler views
                    return false;
                }

                AbsOffset = view.TranslationY;
                DeltaOffset = delta;
                // True means the finger moves down, toward the start edge. A delta of zero counts
                // as backward.
                Dir = DeltaOffset > 0;
                return true;
            }
        }

        protected class AnimationAttributesVertical : AnimationAttributes
        {
            /// <summary>
            /// The animation drives the view's "TranslationY" property from where it is now. The
            /// view height caps how far the content may travel.
            /// </summary>
            public override void Init(View view)
            {
                Vieww = view;
                Value = view.TranslationY;
                Name = "TranslationY";
                AbsOffset = view.TranslationY;
                MaxOffset = view.Height;
            }
        }

    }
}
