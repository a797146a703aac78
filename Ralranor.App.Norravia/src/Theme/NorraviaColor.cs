/*
 * Defines the Norravia app's named color tokens. Each public static field is an IColor built by
 * handing a name to the CommonColor base constructor, and the rest of the app refers to a color
 * through these fields. Almost every name comes from nameof, so the string always equals the field
 * name, and renaming a field renames its token. Which concrete color a name stands for is not set
 * here. Static fields are initialized in declaration order the first time the type is used.
 */
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Contracts.UserInterface.Style;

namespace Ralranor.App.Norravia.Theme
{
    public class NorraviaColor : CommonColor
    {
        /// <summary>
        /// Forwards the name to CommonColor and keeps no state of its own, so a token is identified
        /// only by the name it was given.
        /// </summary>
        public NorraviaColor(string name) : base(name)
        {
        }

        /// <summary>
        /// The fields are public static but not readonly, so any assignment to one replaces the
        /// token for every later reader in the process.
        /// </summary>
        public static IColor NorraviaMenuLogPayLabel = new NorraviaColor(nameof(NorraviaMenuLogPayLabel));

        /// <summary>
        /// This is the only field given a string literal instead of nameof. It matches the field
        /// name now, but renaming the field would leave the old string, unlike its neighbors.
        /// </summary>
        public static IColor ColorStationA = new NorraviaColor("ColorStationA");
        public static IColor ColorStationB = new NorraviaColor(nameof(ColorStationB));
        public static IColor ColorStationC = new NorraviaColor(nameof(ColorStationC));

        /// <summary>
        /// Enabled and disabled appearances are separate tokens for both background and title, so a
        /// button must switch between the plain and the Disabled field itself.
        /// </summary>
        public static IColor ExternalPayButtonBackground = new NorraviaColor(nameof(ExternalPayButtonBackground));
        public static IColor ExternalPayButtonBackgroundDisabled = new NorraviaColor(nameof(ExternalPayButtonBackgroundDisabled));
        public static IColor ExternalPayButtonTitle = new NorraviaColor(nameof(ExternalPayButtonTitle));
        public static IColor ExternalPayButtonTitleDisabled = new NorraviaColor(nameof(ExternalPayButtonTitleDisabled));

        public static IColor HelpViewCircleBackground = new NorraviaColor(nameof(HelpViewCircleBackground));

        public static IColor ListSelectionParameterValueDetail = new NorraviaColor(nameof(ListSelectionParameterValueDetail));
        public static IColor ListSelectionParameterValueDivider = new NorraviaColor(nameof(ListSelectionParameterValueDivider));

        public static IColor MyNorraviaLoggedInEmailAddress = new NorraviaColor(nameof(MyNorraviaLoggedInEmailAddress));
        public static IColor MyNorraviaLoggedInUserName = new NorraviaColor(nameof(MyNorraviaLoggedInUserName));
        public static IColor MyNorraviaNotLoggedInDetail = new NorraviaColor(nameof(MyNorraviaNotLoggedInDetail));
        public static IColor MyNorraviaNotLoggedInHeader = new NorraviaColor(nameof(MyNorraviaNotLoggedInHeader));
        public static IColor MyNorraviaTitle = new NorraviaColor(nameof(MyNorraviaTitle));
        public static IColor MyNorraviaUpgradeAccountDetail = new NorraviaColor(nameof(MyNorraviaUpgradeAccountDetail));
        public static IColor MyNorraviaUpgradeAccountHeader = new NorraviaColor(nameof(MyNorraviaUpgradeAccountHeader));

        /// <summary>
        /// This group mirrors the ExternalPay group one-for-one: background and title, each with
        /// its own disabled token.
        /// </summary>
        public static IColor PayPalButtonBackground = new NorraviaColor(nameof(PayPalButtonBackground));
        public static IColor PayPalButtonBackgroundDisabled = new NorraviaColor(nameof(PayPalButtonBackgroundDisabled));
        public static IColor PayPalButtonTitle = new NorraviaColor(nameof(PayPalButtonTitle));
        public static IColor PayPalButtonTitleDisabled = new NorraviaColor(nameof(PayPalButtonTitleDisabled));

        public static IColor PriceLevelBackground = new NorraviaColor(nameof(PriceLevelBackground));
        /// <summary>
        /// The blurred background is its own token rather than a variant of PriceLevelBackground.
        /// </summary>
        public static IColor PriceLevelBackgroundBlurred = new NorraviaColor(nameof(PriceLevelBackgroundBlurred));
        public static IColor PriceLevelTitle = new NorraviaColor(nameof(PriceLevelTitle));


        public static IColor TicketAdditionalInfoInfo = new NorraviaColor(nameof(TicketAdditionalInfoInfo));
        public static IColor TicketAdditionalInfoInvoice = new NorraviaColor(nameof(TicketAdditionalInfoInvoice));

        public static IColor TicketHeaderDetail = new NorraviaColor(nameof(TicketHeaderDetail));
        public static IColor TicketHeaderHeader = new NorraviaColor(nameof(TicketHeaderHeader));
        public static IColor TicketHeaderInfoImage = new NorraviaColor(nameof(TicketHeaderInfoImage));

        /// <summary>
        /// A control that reads more than one of these ten tokens must pick each by field; no token
        /// here is derived from another.
        /// </summary>
        public static IColor TicketHistoryBackground = new NorraviaColor(nameof(TicketHistoryBackground));
        public static IColor TicketHistoryCounter = new NorraviaColor(nameof(TicketHistoryCounter));
        public static IColor TicketHistoryExport = new NorraviaColor(nameof(TicketHistoryExport));
        public static IColor TicketHistoryFilter = new NorraviaColor(nameof(TicketHistoryFilter));
        public static IColor TicketHistoryFilterDivider = new NorraviaColor(nameof(TicketHistoryFilterDivider));
        public static IColor TicketHistoryFilterText = new NorraviaColor(nameof(TicketHistoryFilterText));
        public static IColor TicketHistoryFilterTitle = new NorraviaColor(nameof(TicketHistoryFilterTitle));
        public static IColor TicketHistorySearch = new NorraviaColor(nameof(TicketHistorySearch));
        public static IColor TicketHistorySearchBackground = new NorraviaColor(nameof(TicketHistorySearchBackground));
        public static IColor TicketHistorySearchPlaceholder = new NorraviaColor(nameof(TicketHistorySearchPlaceholder));

        public static IColor TicketPreActiveInfoBackground = new NorraviaColor(nameof(TicketPreActiveInfoBackground));
        public static IColor TicketPreActiveInfoForeground = new NorraviaColor(nameof(TicketPreActiveInfoForeground));

        public static IColor TicketProgressCurrentTime = new NorraviaColor(nameof(TicketProgressCurrentTime));
        public static IColor TicketProgressDate = new NorraviaColor(nameof(TicketProgressDate));
        public static IColor TicketProgressTime = new NorraviaColor(nameof(TicketProgressTime));
        public static IColor TicketProgressValidSince = new NorraviaColor(nameof(TicketProgressValidSince));

        public static IColor TicketTariffZoneCustomerText = new NorraviaColor(nameof(TicketTariffZoneCustomerText));

        public static IColor WalletBackground = new NorraviaColor(nameof(WalletBackground));
        public static IColor WalletTitle = new NorraviaColor(nameof(WalletTitle));
    }
}
