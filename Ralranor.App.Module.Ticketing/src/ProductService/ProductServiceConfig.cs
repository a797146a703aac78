/*
 * Bundles feature flags, a station search radius and format settings. The constructor fixes some
 * of them as read-only, while others stay changeable afterwards. HideEmptyParams starts as an
 * empty list, and the ticket holder configuration comes from a delegate invoked on demand.
 */
using System;
using System.Collections.Generic;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing.ProductParameter.TicketHolder;

namespace Ralranor.App.Module.Ticketing.ProductService
{
    public class ProductServiceConfig
    {
        public ProductServiceConfig(
            bool useCacheDatabase,
            bool useValidityParameterAsTitle,
            bool usesTicketShopWithOnlyPauschalTickets,
            int stationSearchRadius,
            bool hasTicketHolderParameter,
            bool showEmptyProductGroups = false)
        {
            UseCacheDatabase = useCacheDatabase;
            UseValidityParameterAsTitle = useValidityParameterAsTitle;
            UsesTicketShopWithOnlyPauschalTickets = usesTicketShopWithOnlyPauschalTickets;
            StationSearchRadius = stationSearchRadius;
            HasTicketHolderParameter = hasTicketHolderParameter;
            ShowEmptyProductGroups = showEmptyProductGroups;
            // The list starts empty rather than null, so callers can add to it without creating
            // one first.
            HideEmptyParams = new List<ParamOnScreenTypeType>();
        }

        public bool UseCacheDatabase { get; }
        public bool UseValidityParameterAsTitle { get; }
        public int StationSearchRadius { get; }
        public bool UsesTicketShopWithOnlyPauschalTickets { get; set; }
        public List<ParamOnScreenTypeType> HideEmptyParams { get; set; }
        public bool ShowEmptyProductGroups { get; }

        public bool CombineViaAndPriceLevelName { get; set; }
        public string ViaAndPriceLevelCombinedFormat { get; set; }
        
        /// <summary>
        /// This is null until assigned, and the configuration is produced each time the delegate is
        /// invoked rather than stored here.
        /// </summary>
        public Func<TicketHolderConfig> GetTicketHolderConfig { get; set; }
        public bool HasTicketHolderParameter { get; set; }
    }
}
