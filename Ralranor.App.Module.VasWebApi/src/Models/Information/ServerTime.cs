/*
 * Snapshot of the server clock and time zone: local and UTC time, zone names, whether daylight
 * saving is active, and the start and end of the daylight period.
 */
using System;

namespace Ralranor.App.Module.VasWebApi.Models.Information
{
    public class ServerTime
    {
        public DateTime LocalDateTime { get; set; }

        public DateTime UniversalDateTime { get; set; }

        public string LocalTimeZoneInfo { get; set; }

        public string DaylightName { get; set; }

        public string StandardName { get; set; }

        public bool IsDaylightSavingTime { get; set; }

        public DateTime DaylightTimeStart { get; set; }

        public DateTime DaylightTimeEnd { get; set; }
    }
}
