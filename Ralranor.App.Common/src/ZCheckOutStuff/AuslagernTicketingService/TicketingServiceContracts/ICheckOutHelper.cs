/*
 * Declares a checkout run for a purchase item typed as object, plus a mapping from a pre-purchase
 * result to a CheckOutErrorInfo.
 */
using Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingService;
using System.Threading.Tasks;

namespace Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingServiceContracts
{
    public interface ICheckOutHelper
    {
        Task<CheckOutPrePurchaseResult> CheckOut(object purchaseItem);

        CheckOutErrorInfo ErrorInfoFromResult(CheckOutPrePurchaseResult checkOutPrePurchaseResult);
    }
}
