using System;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.BaseClasses;

namespace Ralranor.App.Common.Wallet.TicketSecurityFeatures
{
    /// <summary>
    /// Drawing settings and live colours for the ticket's analogue clock. Colour getters are
    /// swappable delegates so a caller can replace the colour rules.
    /// </summary>
    public class AnalogClockConfig : MonitoredObject
    {
        private const float DefaultSecondTickerScale = 0.8f;
        private const float DefaultMinuteTickerScale = 0.9f;
        private const float DefaultHourTickerScale = 0.6f;

        private const float DefaultSecondTickerWidth = 1;
        private const float DefaultMinuteTickerWidth = 1.5f;
        private const float DefaultHourTickerWidth = 2;

        private const float DefaultClockWidthAndHeight = 50;
        private const float DefaultClockBorderLineWidth = 2;
        private const float DefaultMidCircleRadius = 1;
        private const int DefaultHourIndicatorStripeCount = 12;
        private const float DefaultHourIndicatorStripesWidth = 1;
        private const float DefaultHourIndicatorStripesHeight = 4;
        /// <summary>
        /// Zero stripes by default, so no minute stripes are drawn; MinuteIndicatorAngle divides by
        /// this count.
        /// </summary>
        private const int DefaultMinuteIndicatorStripeCount = 0;
        private const float DefaultMinuteIndicatorStripesWidth = 2;
        private const float DefaultMinuteIndicatorStripesHeight = 10;

        public IColor FirstTwoMinutesColor { get; set; } = CommonColor.AnalogClockFirstTwoMinutes;
        private readonly ITimeService _timeService;
        private readonly DateTime _createdOnDateTime;

        private bool _firstTwoMinutesState;

        /// <summary>
        /// The creation time is the purchase time the two-minute window is measured from.
        /// </summary>
        public AnalogClockConfig(ICoreApp coreApp, DateTime createdOnDateTime)
        {
            _timeService = coreApp.GetService<ITimeService>();
            _createdOnDateTime = createdOnDateTime;

            SecondTickerScale = DefaultSecondTickerScale;
            MinuteTickerScale = DefaultMinuteTickerScale;
            HourTickerScale = DefaultHourTickerScale;
            SecondTickerWidth = DefaultSecondTickerWidth;
            MinuteTickerWidth = DefaultMinuteTickerWidth;
            HourTickerWidth = DefaultHourTickerWidth;
            ClockWidthAndHeight = DefaultClockWidthAndHeight;
            ClockBorderLineWidth = DefaultClockBorderLineWidth;
            MidCircleRadius = DefaultMidCircleRadius;
            NumberHourIndicatorStripes = DefaultHourIndicatorStripeCount;
            HourIndicatorStripesWidth = DefaultHourIndicatorStripesWidth;
            HourIndicatorStripesHeight = DefaultHourIndicatorStripesHeight;
            NumberMinuteIndicatorStripes = DefaultMinuteIndicatorStripeCount;
            MinuteIndicatorStripesWidth = DefaultMinuteIndicatorStripesWidth;
            MinuteIndicatorStripesHeight = DefaultMinuteIndicatorStripesHeight;

            GetCurrentClockBackgroundColor = () => CommonColor.AnalogClockBackground;
            // Every colour except the background switches to FirstTwoMinutesColor while
            // FirstTwoMinutes holds, then falls back to its theme colour.
            GetCurrentClockBorderColor = () => FirstTwoMinutes ? FirstTwoMinutesColor : CommonColor.AnalogClockBorder;
            GetCurrentHourIndicatorColor = () => FirstTwoMinutes ? FirstTwoMinutesColor : CommonColor.AnalogClockHour;
            GetCurrentMinuteIndicatorColor = () => FirstTwoMinutes ? FirstTwoMinutesColor : CommonColor.AnalogClockMinute;
            GetCurrentHourTickerColor = () => FirstTwoMinutes ? FirstTwoMinutesColor : CommonColor.AnalogClockHourTicker;
            GetCurrentMinuteTickerColor = () => FirstTwoMinutes ? FirstTwoMinutesColor : CommonColor.AnalogClockMinuteTicker;
            GetCurrentSecondTickerColor = () => FirstTwoMinutes ? FirstTwoMinutesColor : CommonColor.AnalogClockSecondTicker;
            GetCurrentMidCircleColor = () => FirstTwoMinutes ? FirstTwoMinutesColor : CommonColor.AnalogClockMidCircle;
            // Records the starting state so UpdateColors raises change events only when the
            // two-minute window is entered or left.
            _firstTwoMinutesState = FirstTwoMinutes;
        }

        /// <summary>
        /// Meant to be called repeatedly, for example once per tick. FirstTwoMinutes is computed
        /// from the clock and raises no event itself, so bindings refresh only through this method.
        /// </summary>
        public void UpdateColors()
        {
            if (_firstTwoMinutesState != FirstTwoMinutes)
            {
                // The colour properties are computed from delegates, so they are announced
                // together here rather than through their setters.
                OnManyPropertiesChanged(
                    nameof(ClockBackgroundColor),
                    nameof(ClockBorderColor),
                    nameof(HourIndicatorColor),
                    nameof(MinuteIndicatorColor),
                    nameof(HourTickerColor),
                    nameof(MinuteTickerColor),
                    nameof(SecondTickerColor),
                    nameof(MidCircleColor));
                _firstTwoMinutesState = FirstTwoMinutes;
            }

        }
        /// <summary>
        /// Uses server time, so the device clock does not change the window. Example: purchase at
        /// 12:00:00 and server time at 12:01:30 give 1.5 minutes.
        /// </summary>
        public TimeSpan TimeElapsedSincePurchase => _timeService.CurrentServerTime - _createdOnDateTime;
        /// <summary>
        /// True only while the purchase time is strictly in the past and under two minutes have
        /// passed. A purchase time ahead of server time gives false rather than a negative span.
        /// </summary>
        public bool FirstTwoMinutes => _createdOnDateTime < _timeService.CurrentServerTime && TimeElapsedSincePurchase.TotalMinutes < 2 && TimeElapsedSincePurchase.TotalMinutes >= 0;


        /// <summary>
        /// Gets or sets the scale factor basing on the clock width
        /// </summary>
        public float SecondTickerScale { get; set; }
        /// <summary>
        /// Gets or sets the scale factor basing on the clock width
        /// </summary>
        public float MinuteTickerScale { get; set; }
        /// <summary>
        /// Gets or sets the scale factor basing on the clock width
        /// </summary>
        public float HourTickerScale { get; set; }
        /// <summary>
        /// Gets or sets the width of the ticker lines in points
        /// </summary>
        public float SecondTickerWidth { get; set; }
        /// <summary>
        /// Gets or sets the width of the ticker lines in points
        /// </summary>
        public float MinuteTickerWidth { get; set; }
        /// <summary>
        /// Gets or sets the width of the ticker lines in points
        /// </summary>
        public float HourTickerWidth { get; set; }

        /// <summary>
        /// Gets or sets the points per clock
        /// </summary>
        public float ClockWidthAndHeight { get; set; }

        /// <summary>
        /// Gets or sets the radius of the mid circle
        /// </summary>
        public float MidCircleRadius { get; set; }

        /// <summary>
        /// Gets or sets the line width of the clock edges in points
        /// </summary>
        public float ClockBorderLineWidth { get; set; }

        /// <summary>
        /// Gets or sets the amount of stripes per clock model around the edge of the clock
        /// </summary>
        public int NumberHourIndicatorStripes { get; set; }
        /// <summary>
        /// Gets or sets the stripes/rectangles width
        /// </summary>
        public float HourIndicatorStripesWidth { get; set; }
        /// <summary>
        /// Gets or sets the stripes/rectangles height
        /// </summary>
        public float HourIndicatorStripesHeight { get; set; }


        /// <summary>
        /// Gets or sets the amount of stripes per clock model around the edge of the clock
        /// </summary>
        public int NumberMinuteIndicatorStripes { get; set; }
        /// <summary>
        /// Gets or sets the stripes/rectangles width
        /// </summary>
        public float MinuteIndicatorStripesWidth { get; set; }
        /// <summary>
        /// Gets or sets the stripes/rectangles height
        /// </summary>
        public float MinuteIndicatorStripesHeight { get; set; }

        /// <summary>
        /// Gets the background color of the clock
        /// </summary>
        public IColor ClockBackgroundColor => GetCurrentClockBackgroundColor();

        /// <summary>
        /// Gets the border line color of the clock arc
        /// </summary>
        public IColor ClockBorderColor => GetCurrentClockBorderColor();



        /// <summary>
        /// Gets the hour indicator color
        /// </summary>
        public IColor HourIndicatorColor => GetCurrentHourIndicatorColor();

        /// <summary>
        /// Gets the minute indicator color
        /// </summary>
        public IColor MinuteIndicatorColor => GetCurrentMinuteIndicatorColor();



        /// <summary>
        /// Gets the hour ticker color
        /// </summary>
        public IColor HourTickerColor => GetCurrentHourTickerColor();

        /// <summary>
        /// Gets the minute ticker color
        /// </summary>
        public IColor MinuteTickerColor => GetCurrentMinuteTickerColor();

        /// <summary>
        /// Gets the second ticker color
        /// </summary>
        public IColor SecondTickerColor => GetCurrentSecondTickerColor();

        /// <summary>
        /// Gets the mid circle color
        /// </summary>
        public IColor MidCircleColor => GetCurrentMidCircleColor();

        public Func<IColor> GetCurrentClockBackgroundColor
        {
            get => Get<Func<IColor>>();
            // Replacing the delegate also announces the computed colour property, so views re-read
            // it at once.
            set
            {
                Set(value);
                OnPropertyChangedExplicit(nameof(ClockBackgroundColor));
            }
        }


        public Func<IColor> GetCurrentClockBorderColor
        {
            get => Get<Func<IColor>>();
            set
            {
                Set(value);
                OnPropertyChangedExplicit(nameof(ClockBorderColor));
            }
        }



        public Func<IColor> GetCurrentHourIndicatorColor
        {
            get => Get<Func<IColor>>();
            set
            {
                Set(value);
                OnPropertyChangedExplicit(nameof(HourIndicatorColor));
            }
        }


        public Func<IColor> GetCurrentMinuteIndicatorColor
        {
            get => Get<Func<IColor>>();
            set
            {
                Set(value);
                OnPropertyChangedExplicit(nameof(MinuteIndicatorColor));
            }
        }



        public Func<IColor> GetCurrentHourTickerColor
        {
            get => Get<Func<IColor>>();
            set
            {
                Set(value);
                OnPropertyChangedExplicit(nameof(HourTickerColor));
            }
        }


        public Func<IColor> GetCurrentMinuteTickerColor
        {
            get => Get<Func<IColor>>();
            set
            {
                Set(value);
                OnPropertyChangedExplicit(nameof(MinuteTickerColor));
            }
        }

        public Func<IColor> GetCurrentSecondTickerColor
        {
            get => Get<Func<IColor>>();
            set
            {
                Set(value);
                OnPropertyChangedExplicit(nameof(SecondTickerColor));
            }
        }

        public Func<IColor> GetCurrentMidCircleColor
        {
            get => Get<Func<IColor>>();
            set
            {
                Set(value);
                OnPropertyChangedExplicit(nameof(MidCircleColor));
            }
        }
    }
}
