/*
 * Contract for a value that holds a chosen station or tariff zone, plus zone lists and a flag for
 * picking a zone instead.
 */
using Ralranor.App.Module.Ticketing.Stations;
using System.Collections.Generic;

namespace Ralranor.App.Module.Ticketing.ProductParameter
{
    public interface IStationParameter
    {
        Station Station { get; set; }
        TariffZone TariffZone { get; set; }
        List<string> StationsByZoneIdListRef { get; set; }
        bool ZoneInsteadOfStation { get; set; }

        List<TariffZone> ZoneList { get; set; }
    }
}
