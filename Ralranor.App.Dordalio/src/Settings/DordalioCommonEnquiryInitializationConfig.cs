/*
 * Sets this app's defaults for the travel enquiry screens. These are a fixed default stop with
 * coordinates and an id built from its Ifopt value, star icons for favourites, and the info
 * message on the product group view model. Connection models also show an info when no products
 * are available.
 */
using Ralranor.App.Core.Architecture;
using Ralranor.App.Common.Enquiry.Configs;
using Ralranor.App.Dordalio.Theme;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.App.Dordalio.Settings
{
    public class DordalioCommonEnquiryInitializationConfig: DefaultCommonEnquiryInitializationConfig
    {
        public DordalioCommonEnquiryInitializationConfig(IAppContext app) : base(app)
        {
            var muenster = new TravelPoint(TypedLocationTypeEnum.Stop)
            {
                Name = "Münster(Westf) Hauptbahnhof",
                Geo = new Coordinate { Longitude = 7.63444, Latitude = 51.9567 },
                Ifopt = "de:05515:41000",
            };

            // DefaultLocation is a getter-only override assigned here, after the base constructor
            // has run, so any read of it during the base constructor sees null.
            DefaultLocation = muenster;
            DefaultLocation.SetId(DefaultLocation.Ifopt, nspace: "delfi+");
            ShowInfoMessageProductGroupVm = true;
            FavouriteInactiveImage = DordalioImageRessource.ICON_STAR_DEFAULT;
            FavouriteActiveImage = DordalioImageRessource.ICON_STAR_ACTIVE;
        }

        public override TravelPoint DefaultLocation { get; }

        public override ConnectionModelConfig GetConnectionModelConfig()
        {
            // Only ShowInfoIfNoProductsAvailable is changed on the config the base class builds;
            // every other setting stays as the base sets it.
            var config = base.GetConnectionModelConfig();
            config.ShowInfoIfNoProductsAvailable = true;
            return config;
        }
    }
}
