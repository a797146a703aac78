/*
 * Product parameter that carries a start-station tariff point, with resource ids for its title and
 * description.
 */
using System;
using Ralranor.App.Module.Ticketing.Contracts.Products;

namespace TicketingApiWrapper
{
    /// <summary>
    /// Type has no backing field, so serialization stores only the tariff point and the two
    /// resource ids.
    /// </summary>
    [Serializable]
    public class StartStationParameter : IProductParameter
    {
        public TariffPoint TariffPoint { get; set; }
        /// <summary>
        /// Fixed to StartStation and read-only, like DestinationStationParameter's type.
        /// </summary>
        public ProductParameterType Type => ProductParameterType.StartStation;
        public string TitleResourceId { get; set; }
        public string DescriptionResourceId { get; set; }
    }
}
