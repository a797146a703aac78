/*
 * A point in the tariff network: id, Ifopt, name, type, modes of transport and a location, plus
 * the zone it belongs to with long and short descriptions.
 */
using System;
using Ralranor.App.Module.Ticketing.Contracts.Tariff;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Shop;

namespace TicketingApiWrapper
{
    public class TariffPoint
    {
        public string Id { get; set; }
        public string Ifopt { get; set; }
        public string Name { get; set; }
        public TariffPointType Type { get; set; }
        public ModeOfTransport[] ModesOfTransport { get; set; }
        public Location Location { get; set; }
        public string ZoneId { get; set; }
        public string ZoneDescription { get; set; }
        public string ZoneShortDescription { get; set; }
    }

}
