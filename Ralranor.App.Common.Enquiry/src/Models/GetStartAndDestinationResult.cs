/*
 * Carries a start and a destination, each as a station plus its tariff zone, in plain settable
 * properties.
 */
using Ralranor.App.Common.Enquiry.Contracts;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Stations;

namespace Ralranor.App.Common.Enquiry.Models
{
    public class GetStartAndDestinationResult
    {
        public Station StartStation { get; set; }

        public TariffZone StartZone { get; set; }

        public Station DestinationStation { get; set; }

        public TariffZone DestinationZone { get; set; }
    }
}
