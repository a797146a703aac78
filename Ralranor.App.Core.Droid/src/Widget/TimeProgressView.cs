/*
 * Two custom Android views: a slide-to-unlock control built on an inflated SeekBar, and a
 * hand-drawn horizontal progress bar with optional looping colour animation. UnlockSlider takes
 * over the SeekBar's touch events so a drag can only begin on the thumb. It jumps to the end once
 * the drag passes three quarters of the range beyond where it started. On release it either raises
 * StateChanged at the maximum or animates back to zero. TimeProgressView draws its clamped
 * Progress in OnDraw and builds its AnimatorSet when attached to a window; ShouldUpdate pauses or
 * resumes that set, and a nested listener pushes animated colours into its properties and redraws.
 */
using Android.Animation;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Ralranor.App.Core.Droid.Utilities;
using System;

namespace Ralranor.App.Core.Droid.Widget
{
    /// <summary>
    /// Slide-to-unlock control whose label fades as the slider moves and which reports completion
    /// through StateChanged.
    /// </summary>
    public sealed class UnlockSlider : RelativeLayout, SeekBar.IOnSeekBarChangeListener
    {
        /// <summary>
        /// Duration in milliseconds of the snap-back animation to zero.
        /// </summary>
        private const int AnimationTime = 500;
        /// <summary>
        /// Thumb drawable, used both as the SeekBar's thumb and for hit-testing the initial press.
        /// </summary>
        private Drawable _drawable;
        /// <summary>
        /// True between a Down that hit the thumb and the next Up; only then are move events
        /// forwarded to the SeekBar.
        /// </summary>
        private bool _fingerDown;
        private SeekBar _seekbar;
        private ValueAnimator _sliderMinAnimator;
        /// <summary>
        /// Progress at the moment the drag began; the snap threshold is measured from here.
        /// </summary>
        private int _slideStart;
        private TextView _slideText;
        private int _thumbWidth;

        /// <summary>
        /// This constructor does not call Init, so no layout is inflated on this path.
        /// </summary>
        public UnlockSlider(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public UnlockSlider(Context context) : base(context)
        {
            Init(context);
        }

        public UnlockSlider(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Read before Init, which falls back to the SeekBar's own thumb only while _drawable
            // is still null.
            using (var typedArray = context.ObtainStyledAttributes(attrs, Resource.Styleable.UnlockSlider))
            {
                _drawable = typedArray.GetDrawable(Resource.Styleable.UnlockSlider_thumbImage);
            }
            Init(context);
        }

        public UnlockSlider(Context context, IAttributeSet attrs, int defStyleAttr) : base(
            context, attrs, defStyleAttr)
        {
            Init(context);
        }

        public UnlockSlider(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) :
            base(context, attrs, defStyleAttr, defStyleRes)
        {
            Init(context);
        }

        /// <summary>
        /// Set to true when the finger lifts with the slider at its maximum, just before
        /// StateChanged is raised.
        /// </summary>
        public bool SeekBarEnd { get; set; }

        /// <summary>
        /// Distance past the drag start that triggers the snap; with Max 100 it is 75, so a drag
        /// from 0 snaps once progress exceeds 75.
        /// </summary>
        private float SnapValue => _seekbar.Max * .75f;

        public void OnProgressChanged(SeekBar seekBar, int progress, bool fromUser)
        {
            // Label alpha falls by 0.02 per progress step: progress 25 gives 0.5, and progress 50
            // or more gives zero or below.
            _slideText.Alpha = 1.0f - (progress * .02f);
        }

        /// <summary>
        /// Required by the listener interface; dragging is handled in the Touch handler set up in
        /// Init.
        /// </summary>
        public void OnStartTrackingTouch(SeekBar seekBar) { }

        public void OnStopTrackingTouch(SeekBar seekBar) { }

        /// <summary>
        /// Raised from the Up branch of the touch handler, only when Progress equals Max.
        /// </summary>
        public event EventHandler StateChanged;

        protected override void OnVisibilityChanged(View changedView, [GeneratedEnum] ViewStates visibility)
        {
            base.OnVisibilityChanged(changedView, visibility);

            // Resetting Progress also fires OnProgressChanged, so the label is fully opaque again
            // when the view reappears.
            if (visibility == ViewStates.Gone || visibility == ViewStates.Invisible)
                _seekbar.Progress = 0;
        }

        /// <summary>
        /// A fresh animator is built on every call; each frame writes the animated integer into
        /// Progress, which also updates the label alpha.
        /// </summary>
        private void CreateAnimator(int start, int end)
        {
            _sliderMinAnimator = ValueAnimator.OfInt(start, end);
            _sliderMinAnimator.CurrentPlayTime = 0;
            _sliderMinAnimator.SetDuration(AnimationTime);
            _sliderMinAnimator.RepeatCount = 0;
            _sliderMinAnimator.Update += (s, e) => { _seekbar.Progress = (int)e.Animation.AnimatedValue; };
        }

        private void Init(Context context)
        {
            // In the layout designer nothing is inflated, leaving _seekbar and _slideText null.
            if (IsInEditMode)
                return;

            // Inflated with attachToRoot true, so the result is this layout and the lookups below
            // search its new children.
            var reveal = ((LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService)).Inflate(
                Resource.Layout.unlock_slider, this, true);

            _slideText = reveal.FindViewById(Resource.Id.slider_label) as TextView;
            _seekbar = reveal.FindViewById(Resource.Id.slider_seekbar) as SeekBar;

            // The two-argument constructor is the only one that assigns _drawable, from the
            // thumbImage attribute. Otherwise the SeekBar's own thumb is used.
            _drawable = _drawable ?? _seekbar?.Thumb;
            // Zero when there is no thumb drawable, which leaves the label unpadded.
            _thumbWidth = _drawable?.IntrinsicWidth ?? 0;

            // Shifts the label right by half the thumb; a 48 px thumb gives 24 px of left padding.
            _slideText?.SetPadding(_thumbWidth / 2, 0, 0, 0);

            if (_seekbar == null)
                return;

            var thumOffset = _seekbar.ThumbOffset;
            _seekbar.ThumbOffset = thumOffset;
            _seekbar.SetThumb(_drawable);

            // The handler forwards events to the SeekBar's OnTouchEvent only in the branches
            // below, so the SeekBar moves only through this logic.
            _seekbar.Touch += (sender, args) =>
            {
                var ev = args.Event;
                switch (ev.Action)
                {
                    case MotionEventActions.Down:
                        // A press outside the thumb's Bounds is ignored, so tapping elsewhere on
                        // the track cannot move the slider.
                        if (ev.GetX() >= _drawable.Bounds.Left && ev.GetX() <= _drawable.Bounds.Right &&
                            ev.GetY() <= _drawable.Bounds.Bottom && ev.GetY() >= _drawable.Bounds.Top)
                        {
                            _slideStart = _seekbar.Progress;
                            _fingerDown = true;
                            // Forwarding the Down lets the SeekBar begin tracking and possibly
                            // move progress to the touch point.
                            _seekbar.OnTouchEvent(ev);

                            var snapTo = _slideStart + SnapValue;

                            // If the press itself lands past the threshold, the slider jumps to
                            // Max; from 0 with Max 100, a press that sets progress to 80 exceeds
                            // 75 and gives 100.
                            if (_seekbar.Progress > snapTo)
                            {
                                _seekbar.Progress = _seekbar.Max;
                                return;
                            }
                        }
                        break;
                    case MotionEventActions.Up:
                        // Handled for every Up, whether or not the press began on the thumb.
                        _fingerDown = false;

                        // Only an exact Max counts as completed; returning here skips the
                        // snap-back so the slider stays at the end.
                        if (_seekbar.Progress == _seekbar.Max)
                        {
                            SeekBarEnd = true;
                            StateChanged?.Invoke(this, EventArgs.Empty);
                            return;
                        }

                        // Anything short of Max slides back to zero over AnimationTime, for
                        // example from 40 to 0 in 500 ms.
                        _slideStart = 0;
                        CreateAnimator(_seekbar.Progress, 0);
                        _sliderMinAnimator.Start();
                        break;
                    default:
                        // Move and other actions are forwarded only during a drag that began on
                        // the thumb. Once past the threshold, progress is pinned to Max and the
                        // event is not forwarded, so later moves stay at Max.
                        if (_fingerDown)
                        {
                            var snapTo = _slideStart + SnapValue;
                            if (_seekbar.Progress > snapTo)
                            {
                                _seekbar.Progress = _seekbar.Max;
                                return;
                            }

                            _seekbar.OnTouchEvent(ev);
                        }
                        break;
                }
            };

            // Registers this view so each progress change updates the label alpha.
            _seekbar.SetOnSeekBarChangeListener(this);
        }
    }

    /// <summary>
    /// Rounded progress bar with optional inner shadow, border and a time label placed at the bar's
    /// end.
    /// </summary>
    public class TimeProgressView : View
    {
        /// <summary>
        /// Border colour, assigned in InitColors.
        /// </summary>
        private Color _divider;
        /// <summary>
        /// Set by either foreground colour setter and cleared in Update once the foreground
        /// animator has been rebuilt with the new colours.
        /// </summary>
        private bool _foregroundColorChanged;
        private ValueAnimator _animBackground;
        private ValueAnimator _animForeground;
        /// <summary>
        /// Created in OnAttachedToWindow; it stays null before the first attach, so StartAnimations
        /// and StopAnimations return early until then.
        /// </summary>
        private AnimatorSet _animatorSet;
        private int _foregroundColorEnd;
        private int _foregroundColorStart;
        private Paint _barPaint;
        private bool _border;
        private float _cornerRadius;
        private float _progress;
        private bool _shadow;
        private bool _shouldUpdate;
        /// <summary>
        /// Desired bar height in dp; at a density of 2 this is 16 px plus padding.
        /// </summary>
        private const float MinDpHeight = 8f;
        private bool _animateForeground;
        private bool _animateBackground;

        public TimeProgressView(Context context) : base(context)
        {
            Init(context);
        }

        public TimeProgressView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(context, attrs);
        }

        public TimeProgressView(Context context, IAttributeSet attrs, int defStyleAttr) :
            base(context, attrs, defStyleAttr)
        {
            Init(context, attrs);
        }

        public TimeProgressView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) :
            base(context, attrs, defStyleAttr, defStyleRes)
        {
            Init(context, attrs);
        }

        /// <summary>
        /// Pixels per dp, from converting 1 dip with the display metrics; for example 2.0 on a
        /// density-2 screen.
        /// </summary>
        private float Dp { get; set; }

        /// <summary>
        /// Setting true resumes or starts the animator set, and false pauses it; the value is also
        /// checked when the view is attached.
        /// </summary>
        public bool ShouldUpdate
        {
            get => _shouldUpdate;
            set
            {
                try
                {
                    _shouldUpdate = value;

                    if (value)
                    {
                        StartAnimations();
                    }
                    else
                    {
                        StopAnimations();
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Progress clamped into 0..1 for drawing: -0.2 becomes 0 and 1.3 becomes 1.
        /// </summary>
        private float SafeProgress => Math.Max(0, Math.Min(1, _progress));

        public float Progress
        {
            get => _progress;
            set
            {
                // Stored unclamped and without calling Invalidate; Update acts only once the value
                // reaches 1.
                _progress = value;
                Update();
            }
        }

        public int TimeColor { get; set; }

        public int ProgressBarColor { get; set; }

        public int BackgroundColor { get; set; }

        public int BackgroundColorStart { get; set; }

        public int BackgroundColorEnd { get; set; }

        public string Time { get; set; }

        /// <summary>
        /// New foreground colours reach the animator only when Update rebuilds it, or when the view
        /// is next attached.
        /// </summary>
        public int ForegroundColorStart
        {
            get { return _foregroundColorStart; }
            set
            {
                _foregroundColorStart = value;
                _foregroundColorChanged = true;
            }
        }

        public int ForegroundColorEnd
        {
            get { return _foregroundColorEnd; }
            set
            {
                _foregroundColorEnd = value;
                _foregroundColorChanged = true;
            }
        }

        /// <summary>
        /// With null attrs, each attribute takes the default given below: shadow and border on,
        /// radius 0, and no animation.
        /// </summary>
        private void Init(Context context, IAttributeSet attrs = null)
        {
            // The 50 px minimum width feeds SuggestedMinimumWidth in OnMeasure.
            SetMinimumWidth(50);
            SetMinimumHeight(10);
            InitColors(context);
            Dp = TypedValue.ApplyDimension(ComplexUnitType.Dip, 1.0f, context.Resources.DisplayMetrics);
            _barPaint = new Paint(PaintFlags.AntiAlias);
            _barPaint.SetStyle(Paint.Style.Fill);
            // Placeholder colour; OnDraw replaces it with ProgressBarColor before the bar is
            // drawn.
            _barPaint.Color = Color.DarkRed;
            using (var typedArray = context.ObtainStyledAttributes(attrs, Resource.Styleable.TimeProgressView))
            {
                _shadow = typedArray.GetBoolean(Resource.Styleable.TimeProgressView_useShadow, true);

                _border = typedArray.GetBoolean(Resource.Styleable.TimeProgressView_useBorder, true);

                // Radius is in dp and is multiplied by Dp at draw time.
                _cornerRadius = typedArray.GetFloat(Resource.Styleable.TimeProgressView_customCornerRadius, 0);

                _animateForeground = typedArray.GetBoolean(Resource.Styleable.TimeProgressView_animateForeground, false);
                _animateBackground = typedArray.GetBoolean(Resource.Styleable.TimeProgressView_animateBackground, false);
            }
        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();

            try
            {
                var backgroundColorStart = (int)new Color(BackgroundColorStart);
                var backgroundColorEnd = (int)new Color(BackgroundColorEnd);
                _animatorSet = new AnimatorSet();
                // ArgbEvaluator blends each channel from start to end over 3 s. Infinite repeats
                // in Reverse mode make the colour cycle start, end, start.
                _animBackground = ValueAnimator.OfObject(new ArgbEvaluator(), backgroundColorStart, backgroundColorEnd);
                _animBackground.SetDuration(3000);
                _animBackground.AddUpdateListener(new ColorAnimationUpdateListener(this, true));
                _animBackground.RepeatCount = -1;
                _animBackground.RepeatMode = ValueAnimatorRepeatMode.Reverse;

                // The foreground animator is always built, even when it will not be played.
                CreateForegroundAnimation();

                // The two attributes decide which animators join the set; with neither, the set
                // stays empty and is never started.
                if (_animateForeground && _animateBackground)
                {
                    _animatorSet.PlayTogether(new[] { _animBackground, _animForeground });
                }
                else if (_animateForeground)
                {
                    _animatorSet.Play(_animForeground);
                }
                else if (_animateBackground)
                {
                    _animatorSet.Play(_animBackground);
                }

                // Starts immediately only if ShouldUpdate was already true at attach; otherwise
                // setting it to true later starts the set.
                if (ShouldUpdate)
                {
                    if (_animateForeground || _animateBackground)
                    {
                        _animatorSet.Start();
                    }

                }
            }
            catch
            {
            }
        }

        protected override void OnDetachedFromWindow()
        {
            // Each attach builds a new set, so cancelling here stops the looping animators while
            // the view is off screen.
            _animatorSet?.Cancel();
            base.OnDetachedFromWindow();
        }

        private void CreateForegroundAnimation()
        {
            var foregroundColorStart = (int)new Color(ForegroundColorStart);
            var foregroundColorEnd = (int)new Color(ForegroundColorEnd);
            _animForeground = ValueAnimator.OfObject(new ArgbEvaluator(), foregroundColorStart, foregroundColorEnd);
            _animForeground.SetDuration(3000);
            _animForeground.AddUpdateListener(new ColorAnimationUpdateListener(this, false));
            _animForeground.RepeatCount = -1;
            _animForeground.RepeatMode = ValueAnimatorRepeatMode.Reverse;
        }

        /// <summary>
        /// Pauses rather than cancels, so StartAnimations can resume from the same point in the
        /// colour cycle.
        /// </summary>
        private void StopAnimations()
        {
            if (_animatorSet == null)
            {
                return;
            }

            if (_animatorSet.IsRunning)
            {
                _animatorSet.Pause();
            }
        }

        private void StartAnimations()
        {
            if (_animatorSet == null)
            {
                return;
            }

            // A paused set is resumed; a set that was never started or has ended is started from
            // the beginning.
            if (_animatorSet.IsPaused)
            {
                if (_animateForeground || _animateBackground)
                {
                    _animatorSet.Resume();
                    return;
                }
            }

            if (_animatorSet.IsRunning == false)
            {
                if (_animateForeground || _animateBackground)
                {
                    _animatorSet.Start();
                }
            }
        }

        /// <summary>
        /// Sets a white default background and a fixed opaque divider colour for the border.
        /// </summary>
        public void InitColors(Context context)
        {
            var b = Color.White;
            BackgroundColor = (int)b;
            _divider = new Color(unchecked((int)0xffd8d8d8));
        }

        /// <summary>
        /// When progress reaches 1 with updates on and new foreground colours pending, the
        /// foreground animator is rebuilt. The set is ended and then restarted with the new
        /// foreground animator alone, if foreground animation is enabled.
        /// </summary>
        private void Update()
        {
            if (Progress >= 1 && ShouldUpdate && _foregroundColorChanged)
            {
                try
                {
                    CreateForegroundAnimation();
                    _foregroundColorChanged = false;

                    if (_animatorSet != null)
                    {
                        _animatorSet.End();

                        if (_animateForeground)
                        {
                            _animatorSet.Play(_animForeground);
                            _animatorSet.Start();
                        }
                    }
                }
                catch
                {
                }
            }
        }

        protected override void OnDraw(Canvas canvas)
        {
            try
            {
                _barPaint.SetStyle(Paint.Style.Stroke);
                var outer = new RectF(PaddingLeft, PaddingTop, Width - PaddingRight, Height - PaddingBottom);

                // Without background animation, BackgroundColorStart is drawn, replacing both the
                // InitColors value and any listener value.
                if (_animateBackground == false)
                {
                    BackgroundColor = BackgroundColorStart;
                }

                var paint = new Paint(PaintFlags.AntiAlias)
                {
                    Color = new Color(BackgroundColor),
                    StrokeWidth = 1.5f
                };
                paint.SetStyle(Paint.Style.Fill);
                // The background fills the padded area; a 4 dp radius at density 2 draws 8 px
                // corners.
                canvas.DrawRoundRect(outer, _cornerRadius * Dp, _cornerRadius * Dp, paint);

                var margin = 0.75f;

                // Bar inset by 0.75 px, its right edge scaled from outer.Right; with width 200, no
                // padding and progress 0.5, it ends at 99.25.
                var progress = new RectF(outer.Left + margin, outer.Top + margin, (outer.Right * SafeProgress) - margin, outer.Bottom - margin);
                _barPaint.SetStyle(Paint.Style.Fill);
                _barPaint.Color = new Color(ProgressBarColor);

                #region Progress bar

                canvas.DrawRoundRect(progress, _cornerRadius * Dp, _cornerRadius * Dp, _barPaint);

                #endregion

                #region Shadow

                if (_shadow)
                {
                    // The shadow band is a quarter of the bar height (a 16 px bar gives 4 px),
                    // fading from black at alpha 64 of 255 to transparent along the top and left
                    // edges.
                    var h = (outer.Bottom - outer.Top) / 4;
                    var shadowColor = new Color(0, 0, 0, 64);
                    var transparent = new Color(0, 0, 0, 0);

                    #region Top        

                    var topShader = new LinearGradient(0, outer.Top, 0, (outer.Top + h), shadowColor, transparent, Shader.TileMode.Clamp);

                    var topPaint = new Paint(PaintFlags.AntiAlias);
                    topPaint.SetStyle(Paint.Style.Fill);
                    topPaint.SetShader(topShader);

                    canvas.DrawRoundRect(new RectF(outer.Left, outer.Top, outer.Right, outer.Top + h), _cornerRadius * Dp, _cornerRadius * Dp, true, true, false, false, topPaint);

                    #endregion

                    #region Left

                    var leftShader = new LinearGradient(outer.Left, outer.Top, (outer.Left + h), outer.Top, shadowColor, transparent, Shader.TileMode.Clamp);

                    var leftPaint = new Paint(PaintFlags.AntiAlias);
                    leftPaint.SetStyle(Paint.Style.Fill);
                    leftPaint.SetShader(leftShader);

                    canvas.DrawRoundRect(new RectF(outer.Left, outer.Top, outer.Left + h, outer.Bottom), _cornerRadius * Dp, _cornerRadius * Dp, true, false, false, true, leftPaint);

                    #endregion
                }

                #endregion

                #region Time

                if (Time != null)
                {
                    var labelPaint = new Paint
                    {
                        Color = new Color(TimeColor)
                    };
                    labelPaint.SetStyle(Paint.Style.Fill);
                    labelPaint.AntiAlias = true;
                    // Text size equals the canvas height, so the label scales with the bar.
                    labelPaint.TextSize = (float)canvas.Height;
                    var width = labelPaint.MeasureText(Time);

                    var bounds = new Rect();
                    labelPaint.GetTextBounds(Time, 0, Time.Length, bounds);

                    var x = progress.Right;
                    // The label sits 10 px past the bar's end, or flips to right-aligned 10 px
                    // inside it if it would overflow. Width 300, bar end 250 and text 80 give 330
                    // > 300, so it is drawn right-aligned at 240.
                    if (progress.Right + width > canvas.Width)
                    {
                        labelPaint.TextAlign = Paint.Align.Right;
                        x -= 10;
                    }
                    else
                    {
                        labelPaint.TextAlign = Paint.Align.Left;
                        x += 10;
                    }

                    // bounds.Top is negative, so this adds the text height and centres it
                    // vertically in integer maths: height 20 with bounds -14..0 gives a baseline
                    // at 17.
                    var y = (canvas.Height - (bounds.Top - bounds.Bottom)) / 2;

                    canvas.DrawText(Time, x, y, labelPaint);
                }

                #endregion

                #region Border

                // Drawn last so the border stroke lies over the fill, the bar and the shadow.
                if (_border)
                {
                    var bp = new Paint(PaintFlags.AntiAlias)
                    {
                        Color = _divider,
                        StrokeWidth = 1.5f
                    };
                    bp.SetStyle(Paint.Style.Stroke);
                    canvas.DrawRoundRect(outer, _cornerRadius * Dp, _cornerRadius * Dp, bp);
                }

                #endregion
            }
            catch
            {
            }
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // Desired width is padding plus the suggested minimum, and desired height is padding
            // plus 8 dp rounded up. For example, 8 × 2.625 gives 21 px; ResolveSizeAndState then
            // applies the parent's constraints.
            var width = ResolveSizeAndState(PaddingLeft + PaddingRight + SuggestedMinimumWidth, widthMeasureSpec, 1);
            var height = ResolveSizeAndState(
                (int)Math.Ceiling(PaddingBottom + PaddingTop + (MinDpHeight * Dp)), heightMeasureSpec, 0);
            SetMeasuredDimension(width, height);
        }

        /// <summary>
        /// Animator listener that writes each animated colour into the view's background or bar
        /// colour, chosen by _background.
        /// </summary>
        private class ColorAnimationUpdateListener : Java.Lang.Object, ValueAnimator.IAnimatorUpdateListener
        {
            readonly TimeProgressView _tpv;

            readonly bool _background;

            public ColorAnimationUpdateListener(TimeProgressView tpv, bool background)
            {
                _tpv = tpv;
                _background = background;
            }

            public void OnAnimationUpdate(ValueAnimator animation)
            {
                try
                {
                    if (_background)
                    {
                        if (_tpv != null && animation != null)
                        {
                            // ArgbEvaluator yields a boxed int colour; Invalidate makes OnDraw
                            // paint with it on the next frame.
                            _tpv.BackgroundColor = (int)animation.AnimatedValue;
                            _tpv.Invalidate();
                        }

                    }
                    else
                    {
                        if (_tpv != null && animation != null)
                        {
                            // Foreground frames drive the bar colour that OnDraw assigns to
                            // _barPaint.
                            _tpv.ProgressBarColor = (int)animation.AnimatedValue;
                            _tpv.Invalidate();
                        }

                    }
                }
                catch
                {
                }
            }
        }
    }
}
