/*
 * Payment error codes: 0 is unknown, 1 to 13 name causes, 99 is a blocked pay method type, and the
 * implicit codes start at 100.
 */
namespace Ralranor.App.Module.VasWebApi.Models.Shop
{
    public enum PaymentErrors
    {
        Unknown = 0,
        Maintenance = 1,
        PayOrderModelMissing = 2,
        OrderNumberMissing = 3,
        OnlineTicketMissing = 4,
        OnlineTicketControlValueMissing = 5,
        OnlineTicketTravellerDataMissing = 6,
        OrderAlreadyPaid = 7,

        NoOrderFound = 8,
        SaveOrderFailed = 9,
        HandlePaymentException = 10,
        CommitOrderFailed = 11,
        CancelOrderFailed = 12,
        PaymentFailed = 13,

        /// <summary>
        /// This is the same number ShopError uses for the same name.
        /// </summary>
        PayMethodTypeIsBlocked = 99,

        /// <summary>
        /// These follow 99 without values, so they run from 100 to 107.
        /// </summary>
        PaymentOrConnectionLoss,
        PaymentTimeOut,
        PaymethodDeactivated,
        PaymentDeactivated,
        InvalidPaymethod,
        CcNotFound,
        CouponNotFound,
        EmptyBasket
    }
}
