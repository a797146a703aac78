/*
 * Names the outcomes of a pre-purchase step; Failed is 0, so an unset value reads as Failed.
 */
namespace Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingService
{
    public enum CheckOutPrePurchaseResultType
    {
        Failed,

        PaymentCreatedSuccessfull,

        PaymentSelected,

        AccountAlreadyExisted,

        NewPayMethodCreated
    }
}
