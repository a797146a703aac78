using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.ProductPresentation;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Dordalio.Theme;
using Ralranor.App.Dordalio.Utilities;
using ProductServiceExtension = Ralranor.App.Common.ProductPresentation.ProductServiceExtension;

namespace Ralranor.App.Dordalio.Settings
{
    public class DordalioProductServiceInitialization
    {
        /// <summary>
        /// Configuration for ParameterListView for Mobile.
        /// </summary>
        /// <param name="appContext">The appContext.</param>
        public static void CreateParameterConfig(IAppContext appContext)
        {
            // These assign static members of ParameterConfig, so the values apply to every
            // parameter list and the last call wins; the texts are keys, resolved where they are
            // shown.
            ParameterConfig.ImmediatelyString = Text.LIST_VIEW_ITEM_IMMEDIATELY;
            ParameterConfig.PleaseSelectString = Text.P_SELECT_SELECTION;
            ParameterConfig.PleaseEnterString = Text.PLEASE_ENTER;
            ParameterConfig.FullyEnteredString = Text.FULLY_ENTERED;
            ParameterConfig.NotRequiredString = Text.LIST_VIEW_ITEM_NOT_REQUIRED;
            ParameterConfig.IndicatorImageColor = CommonColor.ProductParameterIndicatorImage;
            ParameterConfig.WarningIcon = CommonImageRessource.ICON_WARNING;
            ParameterConfig.IndicatorImage = DordalioImageRessource.ICON_DROPDOWN;
            ParameterConfig.ViaText = Text.ADVANCE_SEARCH_TITLE_VIA;
            ParameterConfig.DefaultTextColor = CommonColor.ProductParameterText;
            ParameterConfig.DefaultHeaderColor = CommonColor.ProductParameterHeader;
            ParameterConfig.InactiveTextColor = CommonColor.ProductParameterTextInactive;
            ParameterConfig.AttentionTextColor = CommonColor.ProductParameterError;
        }

        /// <summary>
        /// Returns product service extension.
        /// </summary>
        /// <returns><see cref="ProductServiceExtension"/>I.</returns>
        public static ProductServiceExtension GetProductServiceExtension()
        {
            return new DordalioProductServiceExtension();
        }

        /// <summary>
        /// Returns product service configuration.
        /// </summary>
        /// <param name="appContext"><see cref="IAppContext"/>.</param>
        /// <returns>A new instance of <see cref="ProductServiceConfig"/>.</returns>
        public static ProductServiceConfig GetProductServiceConfig(IAppContext appContext)
        {
            // Stations are searched within the 811 meters the brand's relation search uses; the
            // brand's configuration turns on no ticket holder, so its products (a guest's too) take
            // none.
            return new DefaultProductServiceConfig(
                appContext.Resolve<ICoreApp>(),
                useCacheDatabase: true,
                useValidityParameterAsTitle: false,
                usesTicketShopWithOnlyPauschalTickets: false,
                stationSearchRadius: 811,
                hasTicketHolderParameter: false);
        }
    }
}
