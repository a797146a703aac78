/*
 * Two async calls with no result: presenting a rating and reporting a ticket purchase.
 */
using System.Threading.Tasks;

namespace Ralranor.App.Common.Services
{
    public interface IAppReviewService
    {
        Task PresentRating();

        Task DidPurchaseTicket();
    }
}
