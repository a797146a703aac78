/*
 * Extends the shared settings helper with an asynchronous yes-or-no check on whether an invoice
 * goes with a given order.
 */
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using System.Threading.Tasks;

namespace Ralranor.App.Module.TicketingApp.Strategy
{
    public interface ISettingsHelperApp : ISettingsHelper
    {
        Task<bool> ShouldSendInvoice(Order order);
    }
}
