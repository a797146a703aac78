/*
 * Product parameter naming a destination tariff point with title and description resource ids;
 * Type has no setter, so it always reports DestinationStation.
 */
using System;
using Ralranor.App.Module.Ticketing.Contracts.Products;

namespace TicketingApiWrapper
{
    [Serializable]
    public class DestinationStationParameter : IProductParameter
    {
        public TariffPoint TariffPoint { get; set; }
        public string TitleResourceId { get; set; }
        public string DescriptionResourceId { get; set; }
        public ProductParameterType Type { get; } = ProductParameterType.DestinationStation;
    }
}
