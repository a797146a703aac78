/*
 * Cached snapshot of the three station zone lists that CreateLimitedStationsList stores in the
 * key-value database; UpdateDate is compared with the station cache to decide when to rebuild it.
 */
using System;
using System.Collections.Generic;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Norravia.Utilities
{
    /// <summary>
    /// Klasse für die Zonenzuordnungsliste der NORRAVIA. Einmalige Berechnung aus den Statione.
    /// </summary>

    public class NorraviaStationsList : IKeyValueDatabaseEntry
    {
        public const string DatabaseIdentifier = "NorraviaStationsList";
        public DateTime UpdateDate { get; set; }

        public List<string> StationsAList { get; set; }

        public List<string> StationsBList { get; set; }

        public List<string> StationsCList { get; set; }
    }
}
