namespace Ralranor.App.Core.Contracts
{
    /// <summary>
    /// Feature flags to toggle all kinds of switches inside app core
    /// </summary>
    public interface IFeatureFlags
    {
        /// <summary>
        /// Enables the target system switch
        /// </summary>
        /// <value><c>true</c> if has target system switch; otherwise, <c>false</c>.</value>
        bool HasTargetSystemSwitch { get; set; }

        /// <summary>
        /// Enables notifications menu entry and data request/delivery
        /// </summary>
        /// <value><c>true</c> if has notifications; otherwise, <c>false</c>.</value>
        bool HasNotifications { get; set; }

        /// <summary>
        /// Determines whether this instance has apple pay.
        /// </summary>
        /// <returns><c>true</c> if this instance has apple pay; otherwise, <c>false</c>.</returns>
        bool HasApplePay { get; set; }

        /// <summary>
        /// Determines whether this instance has google pay.
        /// </summary>
        /// <returns><c>true</c> if this instance has google pay; otherwise, <c>false</c>.</returns>
        bool HasGooglePay { get; set; }

        /// <summary>
        /// Determines whether this instance has prepaid.
        /// </summary>
        /// <returns><c>true</c> if this instance has prepaid; otherwise, <c>false</c>.</returns>
		bool HasPrepaid { get; set; }

        /// <summary>
        /// Determines whether this instance has PayPal.
        /// </summary>
        /// <returns><c>true</c> if this instance has PayPal; otherwise, <c>false</c>.</returns>
        bool HasPayPal { get; set; }

        /// <summary>
        /// Determines whether this instance has Amazon pay.
        /// </summary>
        /// <returns><c>true</c> if this instance has Amazon pay; otherwise, <c>false</c>.</returns>
        bool HasAmazonPay { get; set; }

        /// <summary>
        /// Has GuestCheckout enabled.
        /// </summary>
        /// <value><c>true</c> if has guest checkout; otherwise, <c>false</c>.</value>
        bool HasGuestCheckout { get; set; }

        /// <summary>
        /// Has GuestCheckout with ApplePay enabled.
        /// </summary>
        bool HasApplePayGuestCheckout { get; set; }

        /// <summary>
        /// Determines whether this instance has user tracker.
        /// </summary>
        /// <returns><c>true</c> if this instance has user tracker; otherwise, <c>false</c>.</returns>
        bool HasUserTracker { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="HasBuyAgainButton"/> should be shown.
        /// </summary>
        /// <value><c>true</c> if has buy again button; otherwise, <c>false</c>.</value>
        bool HasBuyAgainButton { get; set; }

        /// <summary>
		/// Gets or sets a value indicating whether this <see cref="ShowAppUpdateInfo"/> should be shown.
		/// </summary>
		/// <value><c>true</c> if should show app update info; otherwise, <c>false</c>.</value>
		bool ShowAppUpdateInfo { get; set; }

        /// <summary>
        /// Push switch for StationMonitor
        /// </summary>
        bool HasStationMonitor { get; set; }

        /// <summary>
        /// Gets or sets if available BundleTicket-Tickets ( with ContractingRestrictions prepaid) should be shown in Wallet
        /// </summary>
        bool ShowAvailableBundleTicketsInWallet { get; set; }

        /// <summary>
        /// Gets or sets if available BundleTicket-Tickets ( with ContractingRestrictions prepaid) should be shown in TicketShop
        /// </summary>
        bool ShowAvailableBundleTicketsInTicketShop { get; set; }

        /// <summary>
        /// Determines whether this instance should play external feedback sounds.
        /// </summary>
        /// <returns><c>true</c> if has external feedback sounds; otherwise, <c>false</c>.</returns>
        bool HasHapticFeedback { get; set; }

        /// <summary>
        /// Determines whether this instance should allow chat tool.
        /// </summary>
        /// <returns><c>true</c> if has chat tool; otherwise, <c>false</c>.</returns>
        bool HasChatTool { get; set; }

        /// <summary>
        /// Determines whether this instance should show AddToGoogleWallet
        /// </summary>
        /// <value><c>true</c> if true show AddToGoogleWallet; otherwise, <c>false</c>.</value>
        bool HasTicketExportToGoogleWallet { get; set; }

        /// <summary>
        /// Determines whether this instance should show AddToAppleWallet
        /// </summary>
        /// <value><c>true</c> if true show AddToAppleWallet; otherwise, <c>false</c>.</value>
        bool HasTicketExportToAppleWallet { get; set; }

        /// <summary>
        /// Determines whether this instance should have the gender parameter in requests.
        /// </summary>
        /// <value><c>true</c> if has gender; otherwise, <c>false</c>.</value>
        bool HasGender { get; set; }

        /// <summary>
        /// Determines whether this instance should have the gender parameter "Diverse" in requests.
        /// </summary>
        /// <value><c>true</c> if has diverse gender; otherwise, <c>false</c>.</value>
        bool HasDiverseGender { get; set; }

        /// <summary>
        /// Determines whether this instance should have the ticket holder parameter in requests.
        /// </summary>
        /// <value><c>true</c> if has ticket holder parameter; otherwise, <c>false</c>.</value>
        bool HasTicketHolderParameter { get; set; }

        /// <summary>
        /// Determines whether this instance should have the enquiry favourites.
        /// </summary>
        /// <value><c>true</c> if has enquiry favourites; otherwise, <c>false</c>.</value>
        bool HasEnquiryFavourites { get; set; }

        /// <summary>
        /// Determines whether this instance should have the station monitor favourites.
        /// </summary>
        /// <value><c>true</c> if has station monitor favourites; otherwise, <c>false</c>.</value>
        bool HasStationMonitorFavourites { get; set; }

        /// <summary>
        /// Determines whether this instance should have the call support button.
        /// </summary>
        /// <value><c>true</c> if has call support button; otherwise, <c>false</c>.</value>
        bool HasCallSupportButton { get; set; }

        /// <summary>
        /// Determines whether this instance has store review.
        /// </summary>
        /// <value><c>true</c> if has store review; otherwise, <c>false</c>.</value>
        bool HasStoreReview { get; set; }

        /// <summary>
        /// Determines whether to save the last search params
        /// </summary>
        /// <value><c>true</c> if it should save last params; otherwise, <c>false</c>.</value>
        bool SaveEnquiryRequestParams { get; set; }

        /// <summary>
        /// Determine if Klarna is avilable for in order to wrk payment
        /// </summary>
        /// <value><c>true</c> if has klarna enabled; otherwise, <c>false</c>.</value>
        bool HasKlarna { get; set; }

        /// <summary>
        /// Determines whether this instance should show BundleTicket-Tickets (with ContractingRestrictions prepaid) in RelationViewModel
        /// </summary>
        /// <value><c>true</c> if show available bundle tickets in RelationViewModel; otherwise, <c>false</c>.</value>
        bool OpenRelationBundleTicketsInRelationViewModel { get; set; }

        /// <summary>
        /// Determines whether this instance should have product parameters not changeable on active booked bundle ticket
        /// </summary>
        /// <value><c>true</c> if its currently not a like bike reservation booked bundle tariff; otherwise, <c>false</c>.</value>
        bool ProductParametersNotChangeableOnActiveBundleTicket { get; set; }

        /// <summary>
        /// Determines whether to have the registration code for the sign-up request
        /// </summary>
        /// <value><c>true</c> if has registration code for the sign-up request; otherwise, <c>false</c>.</value>
        bool HasRegistrationCodeForSignUp { get; set; }

		/// <summary>
		/// Determine whether we are running in a multi client app
		/// </summary>
		bool IsMultiClientsApp { get; set; }

		/// <summary>
		/// Determines if SaveGDPR google tag should be active
		/// </summary>
		bool HasGoogleDataConsent { get; set; }
	}
}
