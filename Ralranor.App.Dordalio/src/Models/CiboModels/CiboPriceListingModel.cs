/*
 * Turns a finished trip's check-out data into display strings for a price breakdown item. The
 * constructor reads the price once and formats it. Every other member is either a get-only string
 * or a getter that returns a fixed text resource or color for the view.
 */
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;
using Ralranor.App.PeldaVia.Models;
using Ralranor.App.Dordalio.Theme;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Dordalio.Models.CiboModels
{
    /// <summary>
    /// Price breakdown for a completed trip. Only FullPrice is filled from the check-out data.
    /// </summary>
    public class CiboPriceListingModel: MenuItem
    {
        public CiboPriceListingModel(CiboCheckOutData checkOutData)
        {
            // N2 uses the current culture. For example, 12.5 is shown as "12.50 €", or "12,50 €"
            // under a German culture.
            FullPrice = $"{checkOutData.Price:N2} €";
        }

        public string BasePrice { get; }
        public string AirlineDistancePrice { get; }
        public string BikeEntrainmentPrice { get; }
        public string EezyTariffRegionPrice { get; }
        /// <summary>
        /// Assigned only in the constructor and get-only, so the formatted total stays fixed for
        /// the item's lifetime, and later changes to the check-out data are not reflected.
        /// </summary>
        public string FullPrice { get; }
        public string Kilometer { get; }
        public string BikeEntrainment { get; }
        public string EezyTariffRegion { get; }
        public ITextResource BasePriceDescription => DordalioText.CIBO_BASE_PRICE;
        public ITextResource AirlineDistanceDescription => DordalioText.CIBO_AIRLINE_DISTANCE;
        public ITextResource BikeEntrainmentDescription => DordalioText.CIBO_BIKE_ENTRAINMENT;
        public ITextResource EezyTariffRegionDescription => DordalioText.CIBO_EEZY_TARIFF_REGION;
        public ITextResource FullPriceDescription => DordalioText.CIBO_FULL_PRICE;
        /// <summary>
        /// All five colors come from the app's own palette, including the background, which the
        /// other Cibo items take from CommonColor.
        /// </summary>
        public IColor DividerColor => DordalioColor.CiboPriceListingDivider;
        public IColor BackgroundColor => DordalioColor.CiboPriceListingBackground;
        public IColor DescriptionColor => DordalioColor.CiboPriceListingDescription;
        public IColor AdditionalDescription => DordalioColor.CiboPriceListingAdditionalDescription;
        public IColor PriceColor => DordalioColor.CiboPriceListingPrice;
    }
}
