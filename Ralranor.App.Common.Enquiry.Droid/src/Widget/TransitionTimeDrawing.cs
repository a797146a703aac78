/*
 * Draws a dashed vertical line through the horizontal centre, over the whole height of the view,
 * but only while Transition is set. Stroke width, dash lengths and colour come from the
 * SectionDrawing attributes when the view is built. The contents of Transition are never read
 * here; only whether it is null is checked.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

using Ralranor.App.Common.Enquiry.Models;

namespace Ralranor.App.Common.Enquiry.Droid.Widget
{
    public class TransitionTimeDrawing : View
    {
        private int _strokeWidth;
        private int _dottedLineOn;
        private int _dottedLineOff;
        private Color _foregroundColor;

        #region Constructors and Initializers

        protected TransitionTimeDrawing(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
        /// <summary>
        /// Without an attribute set Init is skipped, so the stroke width and dash lengths stay
        /// zero.
        /// </summary>
        public TransitionTimeDrawing(Context context) : base(context)
        {
        }

        public TransitionTimeDrawing(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(context, attrs);
        }

        public TransitionTimeDrawing(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Init(context, attrs);
        }

        public TransitionTimeDrawing(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Init(context, attrs);
        }

        private void Init(Context context, IAttributeSet attrs)
        {
            // Only the stroke and dash attributes are read; radius and spacing have no use in this
            // view.
            using (var a = context.ObtainStyledAttributes(attrs, Resource.Styleable.SectionDrawing))
            {
                _strokeWidth = a.GetDimensionPixelSize(Resource.Styleable.SectionDrawing_sectionStrokeWidth, 4);
                _dottedLineOn = a.GetDimensionPixelSize(Resource.Styleable.SectionDrawing_sectionDottedLineOn, 2);
                _dottedLineOff = a.GetDimensionPixelSize(Resource.Styleable.SectionDrawing_sectionDottedLineOff, 1);

                _foregroundColor = a.GetColor(Resource.Styleable.SectionDrawing_sectionForegroundColor, Color.Black.ToArgb());
            }
        }

        #endregion

        /// <summary>
        /// Works only as a switch for drawing. Setting it does not call Invalidate, so the view is
        /// not redrawn on its own.
        /// </summary>
        public TransitionTimeModel Transition { get; set; }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            if (Transition != null)
            {
                var paintDotted = new Paint { Color = _foregroundColor };
                paintDotted.SetStyle(Paint.Style.Stroke);
                // With the defaults, 2 px on and 1 px off, the pattern repeats every 3 px; phase 0
                // makes the first dash start at y = 0.
                paintDotted.SetPathEffect(new DashPathEffect(new float[] { _dottedLineOn, _dottedLineOff }, 0));
                paintDotted.StrokeWidth = _strokeWidth;

                var dottedLinePath = new Path();
                // The line covers the full height with no top or bottom spacing, so it meets
                // connectors drawn by neighbouring views.
                dottedLinePath.MoveTo(Width / 2f, 0);
                dottedLinePath.LineTo(Width / 2f, Height);
                canvas.DrawPath(dottedLinePath, paintDotted);
            }
        }
    }
}
