using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.ProductPresentation;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Base;
using Ralranor.App.Module.Ticketing.ProductParameter;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Dordalio.Theme;
using Ralranor.App.Dordalio.Utilities;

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
            // parameter list and the last call wins; the strings are resolved once, in the current
            // language.
            ParameterConfig.ImmediatelyString = appContext.GetResString(Text.LIST_VIEW_ITEM_IMMEDIATELY);
            ParameterConfig.PleaseSelectString = appContext.GetResString(Text.P_SELECT_SELECTION);
            ParameterConfig.PleaseEnterString = appContext.GetResString(Text.PLEASE_ENTER);
            ParameterConfig.FullyEnteredString = appContext.GetResString(Text.FULLY_ENTERED);
            ParameterConfig.NotRequiredString = appContext.GetResString(Text.LIST_VIEW_ITEM_NOT_REQUIRED);
            ParameterConfig.IndicatorImageColor = CommonColor.ProductParameterIndicatorImage;
            ParameterConfig.WarningIcon = CommonImageRessource.ICON_WARNING;
            ParameterConfig.IndicatorImage = DordalioImageRessource.ICON_DROPDOWN;
            // ViaText is stored as the resource key, unlike the strings above it, which are
            // resolved here.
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
            // Web view search, the fault report button and the due time button are off; the
            // information button is on.
            return new DefaultProductServiceConfig(
                appContext,
                isWebViewSearchEnabled: false,
                showProductionFaultReportButton: false,
                showProductDueTimeButton: false,
                controlCheckOutCommentText: Text.ACTIVATE_CHECKOUT_COMMENT,
                withInformationButton: true);
        }
    }
}
