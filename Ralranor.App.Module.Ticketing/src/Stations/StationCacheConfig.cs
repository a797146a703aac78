/*
 * Two lookup tables keyed by search text, one mapping to an integer and one to a name string.
 */
using System.Collections.Generic;

namespace Ralranor.App.Module.Ticketing.Stations
{
    public class StationCacheConfig
    {
        public Dictionary<string, int> SearchTextStationIdAssociation { get; set; }
        public Dictionary<string, string> SearchTextStationNameAssociation { get; set; }
    }
}
