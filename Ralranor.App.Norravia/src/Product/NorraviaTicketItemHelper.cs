/*
 * Supplies the branded wording, icons, logo URLs, date formats and show-or-hide rules that the
 * shared wallet ticket views request through ITicketItemHelper, and reads each answer from a
 * wallet item or its layout data. Texts come from the resource cache through GetResString, static
 * logo URLs come from the web API environment, and the history filter comes from a validator built
 * in the constructor. The identification members build on each other:
 * TicketIdentificationIsVisible and BirthDateIsVisible decide visibility, and
 * GetTicketIdentification, TicketIdentificationInfoIsVisible and GetTicketIdentificationInfo call
 * them before they choose a text. All fields are readonly and set once in the constructor, so the
 * class keeps no state between calls and its methods can be called in any order.
 */
using System;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Tickets.TicketHistory;
using Ralranor.App.Common.Wallet.Helper;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.TicketingApp.ProductService;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Logging;
using Ralranor.App.Norravia.Theme;
using WalletItem = Ralranor.App.Module.TicketingApp.WalletItem;

namespace Ralranor.App.Norravia.Product
{
    /// <summary>
    /// Norravia wording, logos, visibility rules and formats for wallet tickets.
    /// </summary>
    public class NorraviaTicketItemHelper : ITicketItemHelper
    {
        /// <summary>
        /// A get-only auto property with an initializer, so every instance reports the same prefix
        /// and nothing can reassign it.
        /// </summary>
        public string TicketIdPrefix { get; } = "RALRANOR-";
        /// <summary>
        /// Two-digit day and month, a four-digit year, then a comma and the time on a 24-hour
        /// clock; GetValidFromString and GetValidToString format with it.
        /// </summary>
        public const string DateTimeFormat = "dd.MM.yyyy, HH:mm";
        /// <summary>
        /// The same pattern without the comma between date and time; GetValidDateStringFormat
        /// returns it.
        /// </summary>
        public const string AlternateDateTimeFormat = "dd.MM.yyyy HH:mm";

        /// <summary>
        /// Consulted by ShowAsWalletHistoryItem to decide whether the dates of a non-expired ticket
        /// allow it into the history.
        /// </summary>
        private readonly WalletItemValidator _walletItemValidator;
        /// <summary>
        /// Read only for its AppLog, to record identification medium values that fail to parse.
        /// </summary>
        private readonly ICoreApp _coreApp;
        /// <summary>
        /// Source of every localized text, reached through GetResString.
        /// </summary>
        private readonly IResourcesCacheService _resourcesCacheService;
        /// <summary>
        /// Provides the environment whose static URL builder prefixes both logo image URIs.
        /// </summary>
        private readonly IVasWebApi _webApi;

        /// <summary>
        /// Dependencies are stored without null checks, so a null service fails only when a method
        /// that needs it runs.
        /// </summary>
        public NorraviaTicketItemHelper(ICoreApp coreApp, IResourcesCacheService resourcesCacheService, IVasWebApi webApi)
        {
            _coreApp = coreApp;
            _resourcesCacheService = resourcesCacheService;
            _webApi = webApi;
            // No argument is passed; only HasValidDates is used here.
            _walletItemValidator = new WalletItemValidator(null);
        }

        /// <summary>
        /// Every text member goes through this single lookup, so they all resolve from the same
        /// cache.
        /// </summary>
        private string GetResString(ITextResource resEnum)
        {
            return _resourcesCacheService.GetResString(resEnum);
        }

        /// <summary>
        /// A fixed offset of 60 seconds, the same for every ticket.
        /// </summary>
        public int GetTimeOffsetInSeconds()
        {
            return 60;
        }

        /// <summary>
        /// Each price area has two tags that map to the same label. Unknown tags give null, so
        /// callers must accept a missing text.
        /// </summary>
        public string GetPriceLevelText(CommonLayoutData layoutData)
        {
            // Example: tag "BA" falls through with "B1" and yields the AB label, while a null tag
            // matches no case and reaches the default.
            switch (layoutData.PriceLevelTag)
            {
                case "B0":
                case "A2":
                    return GetResString(NorraviaText.LBL_AREA_BERLIN_SHORT);
                case "B1":
                case "BA":
                    return GetResString(NorraviaText.LBL_AREA_BERLIN_AB);
                case "B2":
                case "BB":
                    return GetResString(NorraviaText.LBL_AREA_BERLIN_BC);
                case "B3":
                case "BC":
                    return GetResString(NorraviaText.LBL_AREA_BERLIN_ABC);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Uses the same tag pairs as GetPriceLevelText, so a tag with a label here gets the
        /// matching icon; when tags change, both switches have to be edited together.
        /// </summary>
        public IImage GetPriceLevelImage(CommonLayoutData layoutData)
        {
            switch (layoutData.PriceLevelTag)
            {
                // These tags have a text but deliberately no icon.
                case "B0":
                case "A2":
                    return null;
                case "B1":
                case "BA":
                    return NorraviaImageRessource.ICON_AREA_BERLIN_AB;
                case "B2":
                case "BB":
                    return NorraviaImageRessource.ICON_AREA_BERLIN_BC;
                case "B3":
                case "BC":
                    return NorraviaImageRessource.ICON_AREA_BERLIN_ABC;
                default:
                    return null;
            }
        }

        public string GetNameString(CommonLayoutData layoutData)
        {
            // TICKET_BY is a format string expecting the traveller name as {0}.
            return string.Format(GetResString(Module.Ticketing.Text.TICKET_BY), layoutData.TravellerName);
        }

        /// <summary>
        /// The resource suffix is appended right after the formatted time with no space added here,
        /// so any spacing has to come from the resource text.
        /// </summary>
        public string GetValidFromString(DateTime validFrom, CommonLayoutData layoutData)
        {
            return validFrom.ToString(DateTimeFormat) + GetResString(Module.Ticketing.Text.O_CLOCK);
        }

        /// <summary>
        /// Built the same way as GetValidFromString, so both ends of the validity period read
        /// alike.
        /// </summary>
        public string GetValidToString(DateTime validTo, CommonLayoutData layoutData)
        {
            return validTo.ToString(DateTimeFormat) + GetResString(Module.Ticketing.Text.O_CLOCK);
        }

        /// <summary>
        /// Both validity texts are shown for every ticket, whatever its layout data.
        /// </summary>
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
            return layoutData.TariffProductName;
        }

        // Results: "NAME TARIFFCLASSNAME" oder "NAME\nTARIFFCLASSNAME"
        public string GetTicketHistoryProductName(CommonLayoutData layoutData, bool separatedWithNewLine = false)
        {
            // Environment.NewLine depends on the platform, so the two-line form uses that
            // platform's line break.
            var separator = separatedWithNewLine ? Environment.NewLine : " ";
            // String concatenation turns a null name or tag into an empty string, so a missing
            // part leaves only the separator next to the other part.
            return layoutData.TariffProductName + separator + layoutData.TariffClassTag;
        }

        /// <summary>
        /// Picks the identification line by priority: chip card, then the pass medium, then a
        /// visible birth date, then the "072-" product family. An empty string is returned when the
        /// identification is not visible.
        /// </summary>
        public string GetTicketIdentification(WalletItem walletItem)
        {
            // Every branch sits behind the visibility check, so a ticket whose identification is
            // hidden gets no text even when it carries a value.
            if(TicketIdentificationIsVisible(walletItem) == VisibilityState.Visible)
            {
                // Starts empty so that a blank medium matches no enum name and falls through to
                // the birth date and prefix checks.
                string medium = "";
                if (!string.IsNullOrWhiteSpace(walletItem.LayoutData.IdentificationMedium))
                {
                    try
                    {
                        // The medium arrives as an enum description text. On a parse failure the
                        // raw value is kept, so the comparisons below only match if it already
                        // equals an enum name.
                        medium = walletItem.LayoutData.IdentificationMedium.GetValueFromDescription<ControlMediumTypes>().ToString(); 
                    }
                    catch (Exception)
                    {
                        // Both this method and TicketIdentificationIsVisible parse and log, so one
                        // bad medium value can be logged more than once while a single item is
                        // rendered.
                        medium = walletItem.LayoutData.IdentificationMedium;
                        _coreApp.AppLog.Error("NorraviaTicketItemHelper - Error parsing ControlMediumTypes Folgender Wert existiert nicht: " + walletItem.LayoutData.IdentificationMedium);
                    }

                }
                // Chip card uses the social pass format, while the pass medium uses the apprentice
                // format; the pairing is crossed relative to the names.
                if (medium == ControlMediumTypes.Chipcard.ToString())
                {
                    return string.Format(GetResString(NorraviaText.SOCIAL_PASS_NUMBER_FORMAT), walletItem.LayoutData.IdentificationValue);
                }
                else if (medium == ControlMediumTypes.BerlinPass.ToString())
                {
                    return string.Format(GetResString(NorraviaText.APPRENTICE_CARD_NUMBER_FORMAT), walletItem.LayoutData.IdentificationValue);
                }
                else if (BirthDateIsVisible(walletItem) == VisibilityState.Visible)
                {
                    return string.Format(GetResString(NorraviaText.APPRENTICE_CARD_NUMBER_FORMAT), walletItem.LayoutData.IdentificationValue);
                }
                else if (walletItem.GattungsId.StartsWith(NorraviaTicketItemHelperConstants.EmployeeTicketGattungsIdFirstPart))
                {
                    // Reached when the medium is not recognised but the product id carries the
                    // employee prefix; the value can be blank here, because the prefix rule does
                    // not require one for visibility.
                    return string.Format(GetResString(NorraviaText.EMPLOYEE_IDENTIFICATION_CARD_NUMBER_FORMAT), walletItem.LayoutData.IdentificationValue);
                }
            }

            // Returned both when the identification is hidden and when it is visible but no branch
            // matches.
            return "";
        }

        /// <summary>
        /// Connection, company and destination texts are empty for every ticket.
        /// </summary>
        public string GetConnectionString(WalletItem walletItem)
        {
            return "";
        }

        public string GetStartStationName(CommonLayoutData layoutData)
        {
            return layoutData.FirstStopName;
        }

        public string GetCompanyName(CommonLayoutData layoutData)
        {
            return "";
        }

        /// <summary>
        /// Returns the pattern without the comma, unlike the pattern that the valid-from and
        /// valid-to texts use.
        /// </summary>
        public string GetValidDateStringFormat(CommonLayoutData layoutData)
        {
            return AlternateDateTimeFormat;
        }

        public string GetDestinationStationName(CommonLayoutData layoutData)
        {
            return "";
        }

        /// <summary>
        /// Only the start stop is shown; via and destination are hidden for every item.
        /// </summary>
        public VisibilityState ViaIsVisible(WalletItem walletItem)
        {
            return VisibilityState.Gone;
        }

        public VisibilityState StartIsVisible(WalletItem walletItem)
        {
            return VisibilityState.Visible;
        }

        public VisibilityState DestinationIsVisible(WalletItem walletItem)
        {
            return VisibilityState.Gone;
        }

        public VisibilityState PriceLevelIsVisible(WalletItem walletItem)
        {
            // A tag made only of whitespace counts as absent. Visibility depends only on a tag
            // being present, not on whether GetPriceLevelText knows it.
            if (!string.IsNullOrWhiteSpace(walletItem.LayoutData.PriceLevelTag))
            {
                return VisibilityState.Visible;
            }
            return VisibilityState.Gone;
        }

        /// <summary>
        /// Both conditions must hold: a pupil product without a usable date, or any other product
        /// with a date, stays Gone.
        /// </summary>
        public VisibilityState BirthDateIsVisible(WalletItem walletItem)
        {
            // A birth date counts only for product "008-11" with a real date. DateTime.MinValue is
            // treated as absent.
            if (walletItem.GattungsId == NorraviaTicketItemHelperConstants.PupilMonthTicketGattungsId && (walletItem.LayoutData.Geburtsdatum != null && walletItem.LayoutData.Geburtsdatum != DateTime.MinValue))
            {
                return VisibilityState.Visible;
            }
            return VisibilityState.Gone;
        }

        /// <summary>
        /// Visible when a chip card or pass medium has an identification value, or for any "072-"
        /// product, even without a value.
        /// </summary>
        public VisibilityState TicketIdentificationIsVisible(WalletItem walletItem)
        {
            string medium = "";
            if (!string.IsNullOrWhiteSpace(walletItem.LayoutData.IdentificationMedium))
            {
                try
                {
                    medium = walletItem.LayoutData.IdentificationMedium.GetValueFromDescription<ControlMediumTypes>().ToString();
                }
                catch (Exception)
                {
                    // The raw text is kept and the check goes on instead of throwing, so a bad
                    // medium only loses the medium-based rule; the prefix rule below can still
                    // apply.
                    medium = walletItem.LayoutData.IdentificationMedium;
                    _coreApp.AppLog.Error("NorraviaTicketItemHelper - Error parsing ControlMediumTypes Folgender Wert existiert nicht: " + walletItem.LayoutData.IdentificationMedium);
                }
            }

            // Uses the same parsing and fallback as GetTicketIdentification; the two must be kept
            // in sync.
            if ((medium == ControlMediumTypes.Chipcard.ToString() || medium == ControlMediumTypes.BerlinPass.ToString())
                && !string.IsNullOrWhiteSpace(walletItem.LayoutData.IdentificationValue))
            {
                // Example: medium Chipcard with value 1234 is Visible, while the same medium with
                // a blank value falls through to the prefix check and, for any other product id,
                // gives Gone.
                return VisibilityState.Visible;
            }
            // The prefix rule ignores both the medium and the value.
            if (walletItem.GattungsId.StartsWith(NorraviaTicketItemHelperConstants.EmployeeTicketGattungsIdFirstPart))
            {
                return VisibilityState.Visible;
            }

            else return VisibilityState.Gone;
        }

        /// <summary>
        /// Shows the info row under the same two conditions that make GetTicketIdentificationInfo
        /// return a text, so the row and its text agree on when it appears.
        /// </summary>
        public VisibilityState TicketIdentificationInfoIsVisible(WalletItem walletItem)
        {
            if (TicketIdentificationIsVisible(walletItem) == VisibilityState.Visible
                || BirthDateIsVisible(walletItem) == VisibilityState.Visible)
            {
                return VisibilityState.Visible;
            }
            else return VisibilityState.Gone;
        }

        /// <summary>
        /// The first logo is the same image for every item.
        /// </summary>
        public IImage GetFirstLogoImage(WalletItem walletItem)
        {
            return NorraviaImageRessource.ICON_TICKET_LOGOBVG;
        }

        /// <summary>
        /// Returns null rather than an empty image when there is no second logo.
        /// </summary>
        public IImage GetSecondLogoImage(WalletItem walletItem)
        {
            // The "072-" products show only the first logo.
            if (walletItem.GattungsId.StartsWith(NorraviaTicketItemHelperConstants.EmployeeTicketGattungsIdFirstPart))
                return null;
            else
                return NorraviaImageRessource.ICON_TICKET_LOGOVBB;
        }

        /// <summary>
        /// There is no third logo and no lump-sum logo, and IsPauschalTicket reports no item as a
        /// lump-sum ticket.
        /// </summary>
        public IImage GetThirdLogoImage(WalletItem walletItem)
        {
            return null;
        }

        public IImage GetPauschalTicketLogo(WalletItem walletItem)
        {
            return null;
        }

        public bool IsPauschalTicket(CommonLayoutData layoutData)
        {
            return false;
        }

        public string GetPersonalData(CommonLayoutData layoutData)
        {
            return "";
        }

        /// <summary>
        /// The birth date rule takes precedence over the identification rules.
        /// </summary>
        public string GetTicketIdentificationInfo(WalletItem walletItem)
        {
            var ticketIdenInfo = "";
            // Example: a pupil product with a real birth date gets the pupil card text, even when
            // a chip card value would also make the identification visible.
            if (BirthDateIsVisible(walletItem) == VisibilityState.Visible)
            {
                ticketIdenInfo = GetResString(NorraviaText.VALID_WITH_PUPILSCARD);
            }
            else if (TicketIdentificationIsVisible(walletItem) == VisibilityState.Visible)
            {
                // Compares the raw medium text with the enum name, without description parsing,
                // unlike the checks above.
                if (walletItem.LayoutData.IdentificationMedium == ControlMediumTypes.Chipcard.ToString())
                {
                    ticketIdenInfo = GetResString(NorraviaText.VALID_WITH_BERLINPASS);
                }
                    
                else if (walletItem.GattungsId.StartsWith(NorraviaTicketItemHelperConstants.EmployeeTicketGattungsIdFirstPart))
                {
                    ticketIdenInfo = GetResString(NorraviaText.VALID_WITH_EMPLOYEE_IDENTIFICATION_CARD);
                }
                else
                {
                    // Any visible identification that is not matched above lands here, including a
                    // BerlinPass medium.
                    ticketIdenInfo = GetResString(NorraviaText.VALID_WITH_APPRENTICE_CARD);
                }

            }
            // Empty when neither the birth date rule nor the identification rule applies.
            return ticketIdenInfo;
        }

        public string GetAppUriScheme()
        {
            // Differs from the deep link scheme in the enquiry service, which has no trailing "s".
            return "debvgtickets://home";
        }

        public string GetFirstLogoImageUri(CommonLayoutData layoutData)
        {
            // The file name is appended directly, so the static URL helper is expected to end
            // "Images/" with a slash.
            return _webApi.Environment.BuildStaticUrl("Images/") +  "NORRAVIA.png";
        }

        /// <summary>
        /// Built the same way as the first logo URI, from the same static image folder.
        /// </summary>
        public string GetSecondLogoImageUri(CommonLayoutData layoutData)
        {
            return _webApi.Environment.BuildStaticUrl("Images/") + "VBB.png";
        }

        /// <summary>
        /// The spatial validity text is hidden and empty for every ticket.
        /// </summary>
        public VisibilityState SpatialValidityTextIsVisible(CommonLayoutData layoutData)
        {
            return VisibilityState.Gone;
        }

        public string GetSpatialValidityText(CommonLayoutData layoutData)
        {
            return "";
        }

        public string GetAdditionalTicketInfo(WalletItem walletItem)
        {
            return "";
        }

        public bool HasInvoiceButton(WalletItem walletItem)
        {
            // Products in the "072-" family and contract-priced tickets never offer an invoice.
            if (walletItem.GattungsId.StartsWith(NorraviaTicketItemHelperConstants.EmployeeTicketGattungsIdFirstPart) || !string.IsNullOrWhiteSpace(walletItem.LayoutData.ContractPrice))
                return false;

            // All other tickets offer the invoice, including those whose contract price is blank
            // or only whitespace.
            return true;
        }

        public string GetPayMethod(WalletItem walletItem)
        {
            return "";
        }

        public bool ShowAsWalletHistoryItem(WalletItem walletItem)
        {
            // Expired tickets are excluded before any date check.
            if (walletItem.TicketStatus == TicketStatus.Expired)
            {
                return false;
            }
            // A non-expired item enters the history only when the validator accepts its layout
            // dates.
            return _walletItemValidator.HasValidDates(walletItem.LayoutData);
        }

        /// <summary>
        /// The date part of DateTimeFormat, without the time.
        /// </summary>
        public string GetValidFromDateFormat(CommonLayoutData layoutData)
        {
            return "dd.MM.yyyy";
        }

        /// <summary>
        /// The currency symbol is fixed and not taken from the layout data.
        /// </summary>
        public string GetCurrency(CommonLayoutData layoutData)
        {
            return "€";
        }

        public bool ShouldShowValidDateTimerAfterMaximumReached(CommonLayoutData layoutData)
        {
            return false;
        }

        /// <summary>
        /// No combined product name is built here; GetProductNameString and
        /// GetTicketHistoryProductName supply the name instead.
        /// </summary>
        public string GetProductNameWithAdditionalData(WalletItem walletItem)
        {
            return "";
        }
    }
}
