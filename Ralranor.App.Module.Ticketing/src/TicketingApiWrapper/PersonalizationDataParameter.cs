/*
 * Product parameter carrying entitlement reference data plus title and description resource ids.
 */
using System;
using Ralranor.App.Module.Ticketing.Contracts.Products;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Shop;

namespace TicketingApiWrapper
{
    [Serializable]
    public class PersonalizationDataParameter : IProductParameter
    {
        /// <summary>
        /// Expression-bodied, so every read returns Personalisation and there is no setter to
        /// change it.
        /// </summary>
        public ProductParameterType Type => ProductParameterType.Personalisation;
        public EntitlementReference EntitlementReferenceData { get; set; }
        public string TitleResourceId { get; set; }
        public string DescriptionResourceId { get; set; }
    }
}
