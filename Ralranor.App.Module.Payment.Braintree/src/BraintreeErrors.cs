/*
 * Numeric error codes for the Braintree payment flow. The provider compares the backend's
 * Error.Code with CreateTicketFailed and casts other codes straight to this enum, so these numbers
 * have to match the codes the backend sends.
 */
namespace Ralranor.App.Module.Payment.Braintree
{
  public enum BraintreeErrors
  {
    Unknown = 0,

    RegisterPayMethodModelMissing = 1,
    ConfirmedByThirdPartyMissing = 2,
    ExternalReferenceNumberMissing = 3,
    HolderMissing = 4,
    ChargeCardTypeMissing = 5,
    BraintreeCreateCustomerError = 6,
    GetPaymentsError = 7,
    PayMethodAlreadyExists = 8,
    CreatePaymentError = 9,
    CustomerEmailAddressDoesNotMatch = 10,
    PayOrderModelMissing = 11,
    OrderNumberMissing = 12,
    NoOrderFound = 13,
    NoPaymentsFound = 14,
    RequestedPayMethodNotFound = 15,
    BraintreeTransactionSaleError = 16,
    OrderTransmissionFailed = 17,
    OrderStatusIsNotApiPlaceOrderError = 18,

    
    // no success, but maybe needed to create a new order with apply tickets
    CreateTicketFailed = 51,

    // online ticket
    OnlineTicketMissing = 20,
    OnlineTicketControlValueMissing = 21,
    OnlineTicketTravellerDataMissing = 22,

    PayMethodInfoIsMissing = 23,

    CreateClientTokenFailed = 24,

    ChargeCardTypeNotSupported = 25,

    BraintreeCreatePayMethodFailed = 26,

    ExternalCustomerEmailMissing = 27,

    /// <summary>
    /// Values are not contiguous: 51 and 99 sit outside the 0–27 run. A cast from a code that is
    /// not listed gives an unnamed enum value, not an exception.
    /// </summary>
    PayMethodTypeIsBlocked = 99
  }
}
