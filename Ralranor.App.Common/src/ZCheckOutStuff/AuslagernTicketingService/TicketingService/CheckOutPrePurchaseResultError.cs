/*
 * Names the reasons a pre-purchase step can fail; NoError is 0, so a default value reads as no
 * error.
 */
namespace Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingService
{
    public enum CheckOutPrePurchaseResultError
    {
        NoError,

        InvalidPurchaseItem,

        NoPayMethod,

        UnknownError,

        LoginFailed,

        Aborted,

        NoInternetConnection
    }
}
