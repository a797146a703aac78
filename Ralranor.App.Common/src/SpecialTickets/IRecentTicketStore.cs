/*
 * Exposes a single asynchronous method that signals a change in the stored recent tickets and
 * returns no data.
 */
using System.Threading.Tasks;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;

namespace Ralranor.App.Common.SpecialTickets
{
    public interface IRecentTicketStore
    {
        Task NotifyChangeRecentTicketStoreAsync();
    }
}
