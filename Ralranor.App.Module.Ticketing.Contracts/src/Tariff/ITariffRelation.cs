using System.Collections.Generic;

namespace Ralranor.App.Module.Ticketing.Contracts.Tariff
{
    /// <summary>
    /// Represents a tariff relation for public transport
    /// </summary>
    public interface ITariffRelation
    {
        /// <summary>
        /// Vias lists points between start and destination in order.
        /// </summary>
        ITariffPoint Start { get; }

        ITariffPoint Destination { get; }

        IEnumerable<ITariffPoint> Vias { get; }

        /// <summary>
        /// Identifier of the relation.
        /// </summary>
        string TxIdent { get; }
    }
}
