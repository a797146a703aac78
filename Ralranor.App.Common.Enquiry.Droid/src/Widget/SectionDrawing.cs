/*
 * Draws one section of a vertical timeline, centred horizontally: an optional connector above, an
 * outlined top circle, a solid line, a bottom circle and an optional connector below. Sizes, dash
 * lengths, colour and the fill flag are read from styled attributes when the view is built and are
 * not changed afterwards. OnDraw passes the canvas to DrawSection, which draws nothing while
 * Section is null. Section decides which connectors appear, whether each one is dashed or solid,
 * and whether the bottom circle may be filled.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

using Ralranor.App.Common.Enquiry.Models;

namespace Ralranor.App.Common.Enquiry.Droid.Widget
{
    public class SectionDrawing : View
    {
        private int _circleRadius;
        private int _strokeWidth;
        private int _topAndBottomSpacing;
        private int _dottedLineOn;
        private int _dottedLineOff;
        private Color _foregroundColor;
        private bool _fillLastCircle;

        #region Constructors and Initializers

        /// <summary>
        /// Runtime constructor that wraps an existing Java object; Init is not called, so no
        /// attributes are read.
        /// </summary>
        protected SectionDrawing(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
        /// <summary>
        /// Without an attribute set Init is skipped, so every field keeps its default value,
        /// including zero sizes.
        /// </summary>
        public SectionDrawing(Context context) : base(context)
        {
        }

        public SectionDrawing(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(context, attrs);
        }

        public SectionDrawing(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Init(context, attrs);
        }

        public SectionDrawing(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Init(context, attrs);
        }

        private void Init(Context context, IAttributeSet attrs)
        {
            // The typed array is disposed when the block ends; each getter returns its default, in
            // pixels for dimensions, when the attribute is not set.
            using (var a = context.ObtainStyledAttributes(attrs, Resource.Styleable.SectionDrawing))
            {
                _circleRadius = a.GetDimensionPixelSize(Resource.Styleable.SectionDrawing_sectionCircleRadius, 10);
                _strokeWidth = a.GetDimensionPixelSize(Resource.Styleable.SectionDrawing_sectionStrokeWidth, 4);
                _topAndBottomSpacing = a.GetDimensionPixelSize(Resource.Styleable.SectionDrawing_sectionTopAndBottomSpacing, 0);
                _dottedLineOn = a.GetDimensionPixelSize(Resource.Styleable.SectionDrawing_sectionDottedLineOn, 2);
                _dottedLineOff = a.GetDimensionPixelSize(Resource.Styleable.SectionDrawing_sectionDottedLineOff, 1);

                _foregroundColor = a.GetColor(Resource.Styleable.SectionDrawing_sectionForegroundColor, Color.Black.ToArgb());
                _fillLastCircle = a.GetBoolean(Resource.Styleable.SectionDrawing_sectionFillLastCircle, false);
            }
        }

        #endregion

        /// <summary>
        /// Setting this does not call Invalidate, so the view is not redrawn until something else
        /// requests it.
        /// </summary>
        public SectionModel Section { get; set; }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            DrawSection(canvas);
        }

        public void DrawSection(Canvas canvas)
        {
            if (Section != null)
            {
                var paint = new Paint { Color = _foregroundColor };
                paint.SetStyle(Paint.Style.Stroke);
                paint.StrokeWidth = _strokeWidth;

                // Same colour and width as the solid paint; dash lengths come from the attributes,
                // default 2 px on and 1 px off, starting at phase 0.
                var paintDotted = new Paint { Color = _foregroundColor };
                paintDotted.SetStyle(Paint.Style.Stroke);
                paintDotted.SetPathEffect(new DashPathEffect(new float[] { _dottedLineOn, _dottedLineOff }, 0));
                paintDotted.StrokeWidth = _strokeWidth;

                // The first section has no top connector; for other sections it is dashed when
                // either the scheduled or the estimated waiting time at the start point is
                // positive, and solid otherwise.
                if (Section.IsFirstSection == false)
                {
                    if ((Section.StartPointScheduledWaitingTime.TotalMinutes > 0) || (Section.StartPointEstimatedWaitingTime.TotalMinutes > 0))
                    {
                        var dottedLinePath = new Path();
                        dottedLinePath.MoveTo(Width / 2f, _topAndBottomSpacing);
                        dottedLinePath.LineTo(Width / 2f, 0);
                        canvas.DrawPath(dottedLinePath, paintDotted);
                    }
                    else
                    {
                        canvas.DrawLine(Width / 2f, 0, Width / 2f, _topAndBottomSpacing, paint);
                    }
                }

                // The circles get their own paint because its style may switch to Fill below,
                // which must not change the line paint.
                var paintCircles = new Paint { Color = _foregroundColor };
                paintCircles.SetStyle(Paint.Style.Stroke);
                paintCircles.StrokeWidth = _strokeWidth;

                var circleSize = _circleRadius * 2;

                canvas.DrawCircle(Width / 2f, _topAndBottomSpacing + _circleRadius, _circleRadius, paintCircles);
                // The line runs from the bottom edge of the top circle to the top edge of the
                // bottom circle.
                var lineTop = circleSize + _topAndBottomSpacing;
                var lineBottom = Height - circleSize - _topAndBottomSpacing;
                canvas.DrawLine(Width / 2f, lineTop, Width / 2f, lineBottom, paint);

                // The switch to Fill happens after the top circle is drawn, so only the bottom
                // circle of the last section is filled, and only when the attribute allows it.
                if (Section.IsLastSection && _fillLastCircle)
                {
                    paintCircles.SetStyle(Paint.Style.Fill);
                }

                canvas.DrawCircle(Width / 2f, Height - (_circleRadius + _topAndBottomSpacing), _circleRadius, paintCircles);

                // The last section has no bottom connector; other sections get one down to the
                // view's bottom edge, dashed when the destination waiting time, scheduled or
                // estimated, is positive.
                if (Section.IsLastSection == false)
                {
                    if ((Section.DestinationPointScheduledWaitingTime.TotalMinutes > 0) || (Section.DestinationPointEstimatedWaitingTime.TotalMinutes > 0))
                    {
                        var dottedLinePath = new Path();
                        dottedLinePath.MoveTo(Width / 2f, Height - _topAndBottomSpacing);
                        dottedLinePath.LineTo(Width / 2f, Height);
                        canvas.DrawPath(dottedLinePath, paintDotted);
                    }
                    else
                    {
                        canvas.DrawLine(Width / 2f, Height - _topAndBottomSpacing, Width / 2f, Height, paint);
                    }
                }
            }
        }
    }
}
