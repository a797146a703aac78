/*
 * Declares the display contract that turns ticket layout data and wallet items into texts,
 * visibility states, images and flags for showing a ticket. Most members take either a
 * CommonLayoutData or a WalletItem, while the time offset, the ticket ID prefix and the app URI
 * scheme take no input. Several queries come in pairs, a text getter and a matching visibility
 * check, so a view can ask for both the content and the visibility of the same field.
 */
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.TicketingApp.Resources;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using System;

namespace Ralranor.App.Module.TicketingApp.ProductService
{
    public interface ITicketItemHelper
    {
        string GetPriceLevelText(CommonLayoutData layoutData);
        string GetSpatialValidityText(CommonLayoutData layoutData);
        string GetNameString(CommonLayoutData layoutData);
        string GetValidFromString(DateTime validFrom, CommonLayoutData layoutData);
        string GetValidToString(DateTime validTo, CommonLayoutData layoutData);
        string GetProductNameString(CommonLayoutData layoutData);
        /// <summary>
        /// The flag defaults to false. Because it is an optional parameter, that default is bound
        /// into each call site at compile time, so changing it here does not affect callers that
        /// are already built.
        /// </summary>
        string GetTicketHistoryProductName(CommonLayoutData layoutData, bool separatedWithNewLine = false);
        string GetTicketIdentification(WalletItem walletItem);
        string GetTicketIdentificationInfo(WalletItem walletItem);
        string GetPersonalData(CommonLayoutData layoutData);
        int GetTimeOffsetInSeconds();
        string GetStartStationName(CommonLayoutData layoutData);
        string GetDestinationStationName(CommonLayoutData layoutData);
        string GetConnectionString(WalletItem walletItem);
        string GetCompanyName(CommonLayoutData layoutData);
        string GetValidDateStringFormat(CommonLayoutData layoutData);
        string GetAdditionalTicketInfo(WalletItem walletItem);
        string GetPayMethod(WalletItem walletItem);
        string TicketIdPrefix { get; }
        /// <summary>
        /// These are the visibility counterparts of GetValidFromString and GetValidToString, and
        /// they take the same layout data as those text getters.
        /// </summary>
        VisibilityState GetValidFromStringVisibility(CommonLayoutData layoutData);
        VisibilityState GetValidToStringVisibility(CommonLayoutData layoutData);
        /// <summary>
        /// This group of visibility checks takes a whole WalletItem, unlike
        /// SpatialValidityTextIsVisible, which takes only layout data.
        /// </summary>
        VisibilityState ViaIsVisible(WalletItem walletItem);
        VisibilityState StartIsVisible(WalletItem walletItem);
        VisibilityState DestinationIsVisible(WalletItem walletItem);
        VisibilityState PriceLevelIsVisible(WalletItem walletItem);
        VisibilityState SpatialValidityTextIsVisible(CommonLayoutData layoutData);
        VisibilityState BirthDateIsVisible(WalletItem walletItem);
        VisibilityState TicketIdentificationIsVisible(WalletItem walletItem);
        VisibilityState TicketIdentificationInfoIsVisible(WalletItem walletItem);
        IImage GetPriceLevelImage(CommonLayoutData layoutData);
        IImage GetFirstLogoImage(WalletItem walletItem);
        IImage GetSecondLogoImage(WalletItem walletItem);
        IImage GetThirdLogoImage(WalletItem walletItem);
        /// <summary>
        /// This takes a wallet item, whereas IsPauschalTicket below decides from layout data alone.
        /// </summary>
        IImage GetPauschalTicketLogo(WalletItem walletItem);
        bool IsPauschalTicket(CommonLayoutData layoutData);
        string GetAppUriScheme();
        string GetFirstLogoImageUri(CommonLayoutData layoutData);
        string GetSecondLogoImageUri(CommonLayoutData layoutData);
        bool HasInvoiceButton(WalletItem walletItem);
        bool ShowAsWalletHistoryItem(WalletItem walletItem);
        string GetValidFromDateFormat(CommonLayoutData layoutData);
        string GetCurrency(CommonLayoutData layoutData);
        bool ShouldShowValidDateTimerAfterMaximumReached(CommonLayoutData layoutData);
        string GetProductNameWithAdditionalData(WalletItem walletItem);
    }
}
