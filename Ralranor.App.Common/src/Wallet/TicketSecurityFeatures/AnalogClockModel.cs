using System;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Common.Wallet.TicketSecurityFeatures
{
    /// <summary>
    /// Computes clock hand angles in radians from server time, measured clockwise from the twelve
    /// o'clock position.
    /// </summary>
    public class AnalogClockModel
    {
        private readonly ITimeService _timeService;

        public AnalogClockModel(ICoreApp coreApp, AnalogClockConfig config)
        {
            _timeService = coreApp.GetService<ITimeService>();
            Config = config;
        }

        public AnalogClockConfig Config { get; }

        public DateTime CurrentTime => _timeService.CurrentServerTime;

        /// <summary>
        /// Gets the angle between the hour indicators/stripes
        /// </summary>
        public double HourIndicatorAngle => Config == null ? 0d : 2 * Math.PI / Config.NumberHourIndicatorStripes;

        /// <summary>
        /// Gets the angle between the minute indicators/stripes
        /// </summary>
        public double MinuteIndicatorAngle => Config == null ? 0d : 2 * Math.PI / Config.NumberMinuteIndicatorStripes;

        /// <summary>
        /// Gets the angle by which the clock should rotate from its null position to point to the current second
        /// </summary>
        public double GetSecondsTickerAngle => GetAngle(AnalogClockTickerType.Second);
        /// <summary>
        /// Gets the angle by which the clock should rotate from its null position to point to the current minute
        /// </summary>
        public double GetMinuteTickerAngle => GetAngle(AnalogClockTickerType.Minute);
        /// <summary>
        /// Gets the angle by which the clock should rotate from its null position to point to the current hour
        /// </summary>
        public double GetHourTickerAngle => GetAngle(AnalogClockTickerType.Hour);
        /// <summary>
        /// Gets the angle by which the clock should rotate from its null position to point to the current second's mirror position pointing to the clock center
        /// </summary>
        public double GetSecondsTickerRotationAngle => GetSecondsTickerAngle + Math.PI;
        /// <summary>
        /// Gets the angle by which the clock should rotate from its null position to point to the current minute's mirror position pointing to the clock center
        /// </summary>
        public double GetMinuteTickerRotationAngle => GetMinuteTickerAngle + Math.PI;
        /// <summary>
        /// Gets the angle by which the clock should rotate from its null position to point to the current hour's mirror position pointing to the clock center
        /// </summary>
        public double GetHourTickerRotationAngle => GetHourTickerAngle + Math.PI;

        private double Degrees2Radians(double degrees)
        {
            return degrees * Math.PI / 180;
        }

        private double GetAngle(AnalogClockTickerType ticker)
        {
            var dateTimeNow = CurrentTime;
            var hours = dateTimeNow.Hour;
            var minutes = dateTimeNow.Minute;
            var seconds = dateTimeNow.Second;
            // Hours are folded to 0-12 only for a twelve-stripe face; with another stripe count,
            // 13-23 remain and the hour hand wraps past a full turn.
            if (hours > 12)
            {
                if (Config?.NumberHourIndicatorStripes == 12)
                {
                    hours -= 12;
                }
            }

            switch (ticker)
            {
                // Whole seconds only, so the second hand jumps in 6 degree steps instead of
                // sweeping.
                case AnalogClockTickerType.Second: return Degrees2Radians(seconds / 60d * 360d);
                case AnalogClockTickerType.Minute: return Degrees2Radians(minutes / 60d * 360d);
                // The hour hand advances one twelfth of the minute angle. Example: 3:30 gives 90
                // degrees plus 15 degrees, which is 105 degrees.
                case AnalogClockTickerType.Hour: return Degrees2Radians(hours / 12d * 360d) + GetMinuteTickerAngle / 12d;
            }

            return 0;
        }
    }
}
