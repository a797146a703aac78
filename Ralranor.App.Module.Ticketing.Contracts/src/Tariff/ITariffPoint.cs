using System.Collections.Generic;

namespace Ralranor.App.Module.Ticketing.Contracts.Tariff
{
    /// <summary>
    /// Point on a tariff relation for public transport
    /// </summary>
    public interface ITariffPoint
    {
        /// <summary>
        /// Ifopt holds the stop id in the parts listed by IfoptComponents.
        /// </summary>
        string Id { get; }

        string Ifopt { get; }

        string Name { get; }

        TariffPointType Type { get; }

        /// <summary>
        /// Several modes may be set on one point because ModeOfTransport is a flags enum.
        /// </summary>
        IEnumerable<ModeOfTransport> ModesOfTransport { get; }

        /// <summary>
        /// Only for PrepareCheckin purpose set to null?!
        /// </summary>
        ILocation Location { get; }

        /// <summary>
        /// Zone data belongs to the tariff zone of the point.
        /// </summary>
        string ZoneId { get; }

        string ZoneDescription { get; }

        string ZoneShortDescription { get; set; }

    }
}
