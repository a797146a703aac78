using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using System;

namespace Ralranor.App.Module.Ticketing.ProductService
{
    /// <summary>
    /// Provides the texts, images, visibilities and identifiers for showing a ticket in the wallet
    /// and its detail screen, and in the ticket history. Most members read from the layout data or
    /// from a wallet item.
    /// </summary>
    public interface ITicketItemHelper
    {
        /// <summary>
        /// Prefix used when building ticket identifiers.
        /// </summary>
        string TicketIdPrefix { get; }

        /// <summary>
        /// Gibt den Preisstufentext zurück
        /// Fall Einzelpreisstufe -> Text mit Ring Preisstufe
        /// Fall Sonderfahrzone -> Text der Sonderfahrzone
        /// </summary>
        /// <returns>Text bezüglich des Gebiets</returns>
        string GetPriceLevelText(IAppContext app, CommonLayoutData layoutData);

        /// <summary>
        /// Ergänzung zu Gebiet z.B. Kernfahrtfrei oder null
        /// </summary>
        string GetSpatialValidityText(IAppContext app, CommonLayoutData layoutData);

        /// <summary>
        /// Name der Fahrtberechtigung
        /// </summary>
        string GetNameString(IAppContext app, CommonLayoutData layoutData);

        /// <summary>
        /// Formats the start of validity for display using the layout's settings.
        /// </summary>
        string GetValidFromString(IAppContext app, DateTime validFrom, CommonLayoutData layoutData);
        /// <summary>
        /// Formats the end of validity for display.
        /// </summary>
        string GetValidToString(IAppContext app, DateTime validTo, CommonLayoutData layoutData);
        string GetProductNameString(IAppContext app, CommonLayoutData layoutData);
        /// <summary>
        /// With separatedWithNewLine set, the parts of the name are placed on separate lines
        /// instead of one line.
        /// </summary>
        string GetTicketHistoryProductName(IAppContext app, CommonLayoutData layoutData, bool separatedWithNewLine = false);

        /// <summary>
        /// Ticketidentifikation - z.B. für QR String im Detailscreen
        /// </summary>
        string GetTicketIdentification(IAppContext app, WalletItem walletItem);

        /// <summary>
        /// Ticketidentifikation zur Anzeige - z.B. "1-8001-89-1-20-2826"
        /// </summary>
        string GetTicketIdentificationInfo(IAppContext app, WalletItem walletItem);

        /// <summary>
        /// Name für persönliche Daten - z.B. für den Stempelaufdruck im Detailscreen
        /// </summary>        
        string GetPersonalData(IAppContext app, CommonLayoutData layoutData);

        /// <summary>
        /// Time difference between server and device in seconds, server time can be equal, before or after device time
        /// </summary>
        int GetTimeOffsetInSeconds();

        /// <summary>
        /// Start and destination names come from the layout data alone, with no app context.
        /// </summary>
        string GetStartStationName(CommonLayoutData layoutData);
        string GetDestinationStationName(CommonLayoutData layoutData);
        /// <summary>
        /// Text describing the connection of the ticket's wallet entry.
        /// </summary>
        string GetConnectionString(IAppContext app, WalletItem walletItem);
        string GetCompanyName(IAppContext app, CommonLayoutData layoutData);
        string GetAdditionalTicketInfo(IAppContext app, WalletItem walletItem);
        string GetPayMethod(IAppContext app, WalletItem walletItem);

        /// <summary>
        /// Text for validFrom at detail screen is visible or not
        /// </summary>
        VisibilityState GetValidFromStringVisibility(CommonLayoutData layoutData);

        /// <summary>
        /// Text for validTo at detail screen is visible or not
        /// </summary>
        VisibilityState GetValidToStringVisibility(CommonLayoutData layoutData);

        /// <summary>
        /// Text for Via is visible or not
        /// </summary>
        VisibilityState ViaIsVisible(WalletItem walletItem);

        /// <summary>
        /// Text for Start is visible or not
        /// </summary>
        VisibilityState StartIsVisible(WalletItem walletItem);

        /// <summary>
        /// Text for Destination is visible or not
        /// </summary>
        VisibilityState DestinationIsVisible(WalletItem walletItem);

        /// <summary>
        /// Text for PriceLevel is visible or not
        /// </summary>
        VisibilityState PriceLevelIsVisible(WalletItem walletItem);

        /// <summary>
        /// Text for SpatialValidityText is visible or not
        /// </summary>
        VisibilityState SpatialValidityTextIsVisible(CommonLayoutData layoutData);

        /// <summary>
        /// Text for BirthDate is visible or not
        /// </summary>
        VisibilityState BirthDateIsVisible(WalletItem walletItem);

        /// <summary>
        /// Text for TicketIdentification is visible or not
        /// </summary>
        VisibilityState TicketIdentificationIsVisible(WalletItem walletItem);

        /// <summary>
        /// Text for TicketIdentificationInfo is visible or not
        /// </summary>
        VisibilityState TicketIdentificationInfoIsVisible(WalletItem walletItem);

        /// <summary>
        /// Gibt PriceLevelImage zurück
        /// </summary>
        IImage GetPriceLevelImage(CommonLayoutData layoutData);

        /// <summary>
        /// Gibt FirstLogoImage zurück
        /// </summary>
        IImage GetFirstLogoImage(WalletItem walletItem);

        /// <summary>
        /// Gibt SecondLogoImage zurück
        /// </summary>
        IImage GetSecondLogoImage(IAppContext app, WalletItem walletItem);

        /// <summary>
        /// Gibt lokales Pauschalticket Logo zurück
        /// </summary>
        IImage GetPauschalTicketLogo(IAppContext app, WalletItem walletItem);

        /// <summary>
        /// Gibt ob Ticket Pauschalticket ist zurück
        /// </summary>
        bool IsPauschalTicket(CommonLayoutData layoutData);

        /// <summary>
        /// Gibt die momentane App Url zurück
        /// </summary>
        string GetAppUriScheme();

        /// <summary>
        /// Gibt den Url FirstLogoImage zurück
        /// </summary>
        string GetFirstLogoImageUri(IVasWebApi webApi, CommonLayoutData layoutData);

        /// <summary>
        /// Gibt den Url SecondLogoImage zurück
        /// </summary>
        string GetSecondLogoImageUri(IVasWebApi webApi, CommonLayoutData layoutData);

        /// <summary>
        /// Whether the detail screen offers an invoice for this wallet entry.
        /// </summary>
        bool HasInvoiceButton(WalletItem walletItem);

        /// <summary>
        /// Gibt an, ob dieser Wallet Eintrag als Verlaufseintrag angezeigt wird.
        /// </summary>
        /// <param name="walletItem"></param>
        /// <returns></returns>
        bool ShowAsWalletHistoryItem(WalletItem walletItem);

        /// <summary>
        /// Date format pattern for the valid-from text.
        /// </summary>
        string GetValidFromDateFormat(CommonLayoutData layoutData);
        /// <summary>
        /// Format pattern used for the valid date texts, which may depend on the app context.
        /// </summary>
        string GetValidDateStringFormat(IAppContext app, CommonLayoutData layoutData);
        /// <summary>
        /// Gibt die aktuelle Währung des Layouts zurück
        /// </summary>
        string GetCurrency(CommonLayoutData layoutData);

        /// <summary>
        /// Gibt an, ob der Gültigkeits-Timer des Tickets nach Erreichen der maximalen Anzeigezeit weiterhin angezeigt wird
        /// </summary>
        bool ShouldShowValidDateTimerAfterMaximumReached(CommonLayoutData layoutData);

        /// <summary>
        /// Gibt den Produktnamen inkl. zusätzlicher Informationen zurück
        /// </summary>
        string GetProductNameWithAdditionalData(IAppContext app, WalletItem walletItem);
    }
}
