/*
 * Error codes for the LogPay payment module, grouped by area. Each member has an explicit number,
 * so reordering or inserting members does not change existing values.
 */
namespace Ralranor.App.Module.Payment.LogPay
{
	/// <summary>
	/// Unknown holds 0, which is also default(LogPayErrors), so an unset field of this type reads
	/// as Unknown.
	/// </summary>
	public enum LogPayErrors
	{
        // General
        Unknown = 0,
        RequestIdMissing = 1,
        PayOrderModelMissing = 2,
        OrderNumberMissing = 3,
        ExternalReferenceNumberMissing = 4,
        NoOrderFound = 5,
        OrderTransmissionFailed = 6,
        GetPaymentsError = 7,
        NoPaymentsFound = 8,
        RequestedPaymentNotFound = 9,

        // PayMethod and Payments
        PayMethodAlreadyExists = 10,
        RegisterPayMethodModelMissing = 11,
        HolderMissing = 12,
        ChargeCardTypeMissing = 13,
        CreatePaymentError = 14,
        LogPayConfirmCustomerError = 15,
        ConfirmedByThirdPartyMissing = 16,  
        ExternalCustomerIdMissing = 17,

        OrderStatusIsNotApiPlaceOrderError = 18,
        /// <summary>
        /// Numbering skips 19 here, so 20 follows 18 directly.
        /// </summary>
        OnlineTicketMissing = 20,
        LogpayFavorPaymethodError = 21,
        LogpayVerifyPaymentError = 22,
        PayMethodInfoIsMissing = 23,
        LogPayClearingOnlyVerifyPaymentError = 24,
        LogPayGetCustomerError = 25,
        LogPayException = 26,
        OfflineMaintenance = 27,
        CommitOrderFailed = 28,

        RegisterPrepaidRequestMissing = 29,
        PrepaidAlreadyRegistered = 30,
        TopUpPrepaidPayMethodNotFound = 31,
        PrepaidRejectedByLogpay = 32,
        PrepaidPaymethodNotfoundInAccount = 33,
        PrepaidTopUpRejected = 34,
        OrderAlreadyPaid = 35,
        LogpayConfirmPaymentError = 36,

        CreditCardRejected = 37,
        TokenMissing = 38,
        PayIdMissing = 39,
        CreditCardNotAuthorized = 40,

        StartPayMethodRegistrationRequestMissing = 41,
        RegisterPayMethodRejected = 42,
        CompletePayMethodRegistrationFailed = 43,
        PayMethodNotfoundInAccount = 44,

        CompletePayMethodRegistrationRequestMissing = 45,

        /// <summary>
        /// Values 46 and 47 are skipped, so this takes 48.
        /// </summary>
        EntitlementAlreadyCreated = 48,

        /// <summary>
        /// 49 and 50 are unused, and this group resumes at 51.
        /// </summary>
        CreateTicketFailed = 51,
        CancelOrderFailed = 52,

        OnlineTicketControlValueMissing = 53,
        OnlineTicketTravellerDataMissing = 54,

        // Other calls 
        PayMethodTypeIsBlocked = 99,

        // Names the Google Pay app provider (024) maps; no file holds their backend numbers, so they take new ones.
        VasGoogleActivationDisabled = 100,
        /// <summary>
        /// Values continue in order from 100. A new member needs a number not used above, because
        /// the compiler accepts duplicate values in an enum.
        /// </summary>
        AuthorizationFailed = 101,
        TransactionFailed = 102,
	}
}
