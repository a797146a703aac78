/*
 * Supplies the texts, images and visibility flags that wallet ticket views use to render a ticket,
 * mostly read straight from the ticket's layout data. Localized strings come from the app context,
 * which is resolved through the static CoreApp on each call, so the container must be ready before
 * any formatting method runs. Many members return fixed values, such as empty strings, collapsed
 * states or a zero offset, and the second logo is left to subclasses. The wallet history filter
 * combines the ticket status with a date check by a validator created once per instance.
 */
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using System;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.VasWebApi.Models;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.TicketingApp.ProductService;
using WalletItem = Ralranor.App.Module.TicketingApp.WalletItem;
using Ralranor.App.Core;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.Wallet.Helper;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Dordalio.Theme;

namespace Ralranor.App.Dordalio.Utilities
{
    public abstract class DordalioTicketItemHelper : ITicketItemHelper
    {
        /// <summary>
        /// The trailing space keeps the label apart from the id that follows it.
        /// </summary>
        public string TicketIdPrefix { get; } = "Ticket-ID: ";
        /// <summary>
        /// Created once in the constructor and reused by every history check on this instance.
        /// </summary>
        private readonly WalletItemValidator _walletItemValidator;

        public DordalioTicketItemHelper()
        {
            _walletItemValidator = new WalletItemValidator();
        }

        public int GetTimeOffsetInSeconds()
        {
            return 0;
        }

        public string GetPriceLevelText(CommonLayoutData layoutData)
        {
            var txt = CoreApp.Resolve<IAppContext>().GetResString(DordalioText.PRICELEVEL);
            // The stored price is divided by 100, so 250 becomes 2.50, and the N format prints it
            // with group separators and the current culture's decimal digits.
            var price = string.Format("{0:N}", decimal.Divide(layoutData.Price, new decimal(100)));
            // With a price level, the localized template gets the level as its first argument and
            // the formatted price as its second. Without one, only the price followed by a
            // non-breaking space and the euro sign is returned, as in 2.50 €.
            if (!string.IsNullOrWhiteSpace(layoutData.PriceLevel))
            {
                return string.Format(txt, layoutData.PriceLevel, price);
            }
            return price + "\u00A0€";
        }

        public IImage GetPriceLevelImage(CommonLayoutData layoutData)
        {
            return CommonImageRessource.ICON_ARROW_UP;
        }

        public abstract IImage GetSecondLogoImage(WalletItem walletItem);

        public string GetNameString(CommonLayoutData layoutData)
        {
            // Sex and the given name are joined without any separator, so any spacing between them
            // has to be in the data already.
            return layoutData.Sex + layoutData.GivenName + " " + layoutData.FamilyName;
        }

        public string GetStartStationName(CommonLayoutData layoutData)
        {
            return layoutData.TravelOrigin;
        }

        public string GetDestinationStationName(CommonLayoutData layoutData)
        {
            return layoutData.TravelDestination;
        }

        public string GetValidFromString(DateTime validFrom, CommonLayoutData layoutData)
        {
            // A fixed day.month.year hours:minutes pattern is used, whatever the culture, and the
            // localized time label follows after a space.
            return string.Format("{0:dd.MM.yyyy HH:mm} {1}", validFrom, CoreApp.Resolve<IAppContext>().GetResString(Text.LBL_TIME));
        }

        public string GetValidToString(DateTime validTo, CommonLayoutData layoutData)
        {
            return string.Format("{0:dd.MM.yyyy HH:mm} {1}", validTo, CoreApp.Resolve<IAppContext>().GetResString(Text.LBL_TIME));
        }

        public VisibilityState GetValidFromStringVisibility(CommonLayoutData layoutData)
        {
            return VisibilityState.Visible;
        }

        public VisibilityState GetValidToStringVisibility(CommonLayoutData layoutData)
        {
            return VisibilityState.Visible;
        }

        public string GetProductNameString(CommonLayoutData layoutData)
        {
            return layoutData.TicketTyp1;
        }

        public string GetCompanyName(CommonLayoutData layoutData)
        {
            return "";
        }

        public string GetValidDateStringFormat(CommonLayoutData layoutData)
        {
            return "dd.MM.yyyy HH:mm";
        }

        public string GetTicketHistoryProductName(CommonLayoutData layoutData, bool separatedWithNewLine = false)
        {
            return layoutData.TicketTyp1;
        }

        public string GetTicketIdentification(WalletItem walletItem)
        {
            return "";
        }

        public VisibilityState ViaIsVisible(WalletItem walletItem)
        {
            // These visibility checks treat null, empty and whitespace-only fields as absent and
            // collapse them.
            if (string.IsNullOrWhiteSpace(walletItem.LayoutData.ViaText))
                return VisibilityState.Collapsed;

            return VisibilityState.Visible;
        }

        public VisibilityState StartIsVisible(WalletItem walletItem)
        {
            if (string.IsNullOrWhiteSpace(walletItem.LayoutData.TravelOrigin))
                return VisibilityState.Collapsed;

            return VisibilityState.Visible;
        }

        public VisibilityState DestinationIsVisible(WalletItem walletItem)
        {
            if (string.IsNullOrWhiteSpace(walletItem.LayoutData.TravelDestination))
                return VisibilityState.Collapsed;

            return VisibilityState.Visible;
        }

        public VisibilityState PriceLevelIsVisible(WalletItem walletItem)
        {
            if (string.IsNullOrWhiteSpace(walletItem.LayoutData.PriceLevel))
                return VisibilityState.Collapsed;

            return VisibilityState.Visible;
        }

        public VisibilityState SpatialValidityTextIsVisible(CommonLayoutData layoutData)
        {
            // Spatial validity is collapsed here and its text is empty, so the flag and the text
            // always agree.
            return VisibilityState.Collapsed;
        }

        public string GetSpatialValidityText(CommonLayoutData layoutData)
        {
            return "";
        }

        public VisibilityState BirthDateIsVisible(WalletItem walletItem)
        {
            // Birth date is shown for every ticket, unlike the station and price level checks,
            // which depend on the data.
            return VisibilityState.Visible;
        }

        public VisibilityState TicketIdentificationIsVisible(WalletItem walletItem)
        {
            return VisibilityState.Collapsed;
        }

        public VisibilityState TicketIdentificationInfoIsVisible(WalletItem walletItem)
        {
            return VisibilityState.Collapsed;
        }
        public IImage GetFirstLogoImage(WalletItem walletItem)
        {
            // A non-blank Pv decides on its own: only the value NRWP picks the regional logo, and
            // any other value falls through to the default logo. Layout type 500 picks the
            // regional logo only when Pv is blank.
            if (!string.IsNullOrWhiteSpace(walletItem.LayoutData.Pv))
            {
                if (walletItem.LayoutData.Pv == "NRWP")
                {
                    return DordalioImageRessource.ICON_LOGO_BUSSE_BAHNEN_NRW;
                }
            }
            else
            {
                if (walletItem.LayoutData.TicketLayoutType == 500)
                {
                    return DordalioImageRessource.ICON_LOGO_BUSSE_BAHNEN_NRW;

                }
            }

            return DordalioImageRessource.ICON_LOGO_TICKET_DORDALIO;
        }

        public string GetConnectionString(WalletItem walletItem)
        {

            // Start and destination count together: if either one is blank, no connection text is
            // built and an empty string is returned.
            var start = StartIsVisible(walletItem) == VisibilityState.Visible && DestinationIsVisible(walletItem) == VisibilityState.Visible
            ? VisibilityState.Visible
            : VisibilityState.Collapsed;

            var ticketString = "";

            // When via text is present as well, the full template gets start, destination and via
            // as its three arguments. Otherwise the shorter template gets only start and
            // destination.
            if (start == VisibilityState.Visible && ViaIsVisible(walletItem) == VisibilityState.Visible)
            {
                ticketString = string.Format(CoreApp.Resolve<IAppContext>().GetResString(Text.KOPPEL_TEXT_FULL), GetStartStationName(walletItem.LayoutData), GetDestinationStationName(walletItem.LayoutData), walletItem.LayoutData.ViaText);
            }
            else
            {
                if (start == VisibilityState.Visible)
                {
                    ticketString = string.Format(CoreApp.Resolve<IAppContext>().GetResString(Text.KOPPEL_TEXT), GetStartStationName(walletItem.LayoutData), GetDestinationStationName(walletItem.LayoutData));
                }
            }
            return ticketString;
        }

        public IImage GetThirdLogoImage(WalletItem walletItem)
        {
            return null;
        }

        public IImage GetPauschalTicketLogo(WalletItem walletItem)
        {
            return DordalioImageRessource.ICON_LOGO_ETICKET;
        }

        public bool IsPauschalTicket(CommonLayoutData layoutData)
        {
            // This is the same layout type 500 that selects the regional logo when Pv is blank.
            return layoutData.TicketLayoutType == 500;
        }

        public string GetPersonalData(CommonLayoutData layoutData)
        {
            // Yields "Given Family", or "Given Family, Sex" when Sex is set, so a blank Sex adds
            // no trailing separator.
            var personalData = (layoutData.GivenName + " " + layoutData.FamilyName);
            if (!string.IsNullOrWhiteSpace(layoutData.Sex))
            {
                personalData = personalData + ", " + layoutData.Sex;
            }
            return personalData;
        }

        public string GetTicketIdentificationInfo(WalletItem walletItem)
        {
            return "";
        }

        public string GetAppUriScheme()
        {
            return "";
        }

        public string GetFirstLogoImageUri(CommonLayoutData layoutData)
        {
            return "";
        }

        public string GetSecondLogoImageUri(CommonLayoutData layoutData)
        {
            return "";
        }

        public string GetAdditionalTicketInfo(WalletItem walletItem)
        {
            return "";
        }

        public bool HasInvoiceButton(WalletItem walletItem)
        {
            return true;
        }

        public string GetPayMethod(WalletItem walletItem)
        {
            return "";
        }

        public bool ShowAsWalletHistoryItem(WalletItem walletItem)
        {
            // Delayed tickets stay out of the history whatever their dates are. Any other ticket
            // is listed only when the validator finds the dates in its layout data valid.
            if (walletItem.TicketStatus == TicketStatus.Delayed)
            {
                return false;
            }
            return _walletItemValidator.HasValidDates(walletItem.LayoutData);
        }

        public string GetValidFromDateFormat(CommonLayoutData layoutData)
        {
            return "dd.MM.yyyy";
        }

        public string GetCurrency(CommonLayoutData layoutData)
        {
            return "€";
        }

        public bool ShouldShowValidDateTimerAfterMaximumReached(CommonLayoutData layoutData)
        {
            return false;
        }

        public string GetProductNameWithAdditionalData(WalletItem walletItem)
        {
            return "";
        }
    }
}
