/*
 * A mutable set of boolean feature switches behind IFeatureFlags. Each one is a plain
 * auto-property that defaults to false and can be set by any holder of the instance. In the code
 * shown here, AccountService reads HasUserTracker to decide whether to report the user on logout.
 */
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Common.Settings
{
    /// <summary>
    /// Related flags, such as HasGuestCheckout and HasApplePayGuestCheckout, or HasGender and
    /// HasDiverseGender, are separate properties. Nothing here makes one depend on the other, so
    /// consumers must check each combination themselves.
    /// </summary>
    public class FeatureFlags : IFeatureFlags
    {

        #region Features

        /// <inheritdoc />
        public bool HasApplePay { get; set; }

        /// <inheritdoc />
        public bool HasGooglePay { get; set; }

        /// <inheritdoc />
        public bool HasTargetSystemSwitch { get; set; }

        /// <inheritdoc />
        public bool HasNotifications { get; set; }

        /// <inheritdoc />
        public bool HasPrepaid { get; set; }

        /// <inheritdoc />
        public bool HasPayPal { get; set; }

        /// <inheritdoc />
        public bool HasGuestCheckout { get; set; }

        /// <inheritdoc />
        public bool HasApplePayGuestCheckout { get; set; }

        /// <inheritdoc />
        public bool HasUserTracker { get; set; }

        /// <inheritdoc />
        public bool HasBuyAgainButton { get; set; }

        /// <inheritdoc />
        public bool ShowAppUpdateInfo { get; set; }

        /// <inheritdoc />
        public bool HasStationMonitor { get; set; }

        /// <inheritdoc />
        public bool ShowAvailableBundleTicketsInWallet { get; set; }

        /// <inheritdoc />
        public bool ShowAvailableBundleTicketsInTicketShop { get; set; }

        /// <inheritdoc />
        public bool HasHapticFeedback { get; set; }

        /// <inheritdoc />
        public bool HasChatTool { get; set; }

        /// <inheritdoc />
        public bool HasTicketExportToGoogleWallet { get; set; }

        /// <inheritdoc />
        public bool HasTicketExportToAppleWallet { get; set; }

        /// <inheritdoc />
        public bool HasGender { get; set; }

        /// <inheritdoc />
        public bool HasDiverseGender { get; set; }

        /// <inheritdoc />
        public bool HasTicketHolderParameter { get; set; }

        /// <inheritdoc />
        public bool HasAmazonPay { get; set; }

        /// <inheritdoc />
        public bool HasEnquiryFavourites { get; set; }

        /// <inheritdoc />
        public bool HasStationMonitorFavourites { get; set; }

        /// <inheritdoc />
        public bool HasCallSupportButton { get; set; }

        /// <inheritdoc />
        public bool HasStoreReview { get; set; }

        /// <inheritdoc />
        public bool SaveEnquiryRequestParams { get; set; }

        /// <inheritdoc />
        public bool HasKlarna { get; set; }

        /// <inheritdoc />
        public bool OpenRelationBundleTicketsInRelationViewModel { get; set; }

        /// <inheritdoc />
        public bool ProductParametersNotChangeableOnActiveBundleTicket { get; set; }

        /// <inheritdoc />
        public bool HasRegistrationCodeForSignUp { get; set; }

        /// <inheritdoc />
        public bool IsMultiClientsApp { get; set; }

        /// <inheritdoc />
        public bool HasGoogleDataConsent { get; set; }

        #endregion Features

    }

}
