/*
 * Draws one station marker: a white filled disc with an outline in the foreground colour on top,
 * centred horizontally. Radius, stroke width, spacing and colour come from the SectionDrawing
 * attributes, so it accepts the same attribute names as the section view. ForegroundGravity sets
 * the vertical position: the view's vertical centre for CenterVertical, otherwise spacing plus
 * radius from the top.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace Ralranor.App.Common.Enquiry.Droid.Widget
{
    public class StationDrawing : View
    {
        private int _circleRadius;
        private int _strokeWidth;
        private int _topAndBottomSpacing;
        private Color _foregroundColor;

        #region Constructors and Initializers

        protected StationDrawing(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
        /// <summary>
        /// Without an attribute set Init is skipped, and all sizes stay zero.
        /// </summary>
        public StationDrawing(Context context) : base(context)
        {
        }

        public StationDrawing(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(context, attrs);
        }

        public StationDrawing(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Init(context, attrs);
        }

        public StationDrawing(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Init(context, attrs);
        }

        private void Init(Context context, IAttributeSet attrs)
        {
            // Reads the SectionDrawing attribute set, with the same defaults in pixels.
            using (var a = context.ObtainStyledAttributes(attrs, Resource.Styleable.SectionDrawing))
            {
                _circleRadius = a.GetDimensionPixelSize(Resource.Styleable.SectionDrawing_sectionCircleRadius, 10);
                _strokeWidth = a.GetDimensionPixelSize(Resource.Styleable.SectionDrawing_sectionStrokeWidth, 4);
                _topAndBottomSpacing = a.GetDimensionPixelSize(Resource.Styleable.SectionDrawing_sectionTopAndBottomSpacing, 0);
                _foregroundColor = a.GetColor(Resource.Styleable.SectionDrawing_sectionForegroundColor, Color.Black.ToArgb());
            }
        }

        #endregion

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            DrawSection(canvas);
        }

        public void DrawSection(Canvas canvas)
        {
            // Only the vertical gravity bits are compared. Center contains CenterVertical, so it
            // gives true; Top gives false.
            var verticalCenter = (ForegroundGravity & GravityFlags.VerticalGravityMask) == GravityFlags.CenterVertical;

            // The white disc is drawn first, so the outline painted after it stays on top.
            var paintCircleBg = new Paint { Color = Color.White };
            paintCircleBg.SetStyle(Paint.Style.Fill);

            // Example with radius 10 and spacing 0: y is 10 when not centred; with Height 60 and
            // centred gravity, y is 30.
            var offset = verticalCenter ? Height / 2f : _topAndBottomSpacing + _circleRadius;
            canvas.DrawCircle(Width / 2f, offset, _circleRadius, paintCircleBg);

            var paintCircle = new Paint { Color = _foregroundColor };
            paintCircle.SetStyle(Paint.Style.Stroke);
            paintCircle.StrokeWidth = _strokeWidth;

            canvas.DrawCircle(Width / 2f, offset, _circleRadius, paintCircle);
        }
    }
}
