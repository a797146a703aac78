/*
 * Declares one method that takes the core app, a result model, a pay method name and a guest
 * checkout payment provider. It asynchronously returns a named tuple pairing a guest checkout
 * error with a result model.
 */
using Ralranor.App.Core.Architecture;
using Ralranor.App.Module.Payment;
using System.Threading.Tasks;

namespace Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingService
{
    public interface ICheckOutPaymentHelper
    {
        Task<(GuestCheckOutError checkOutError,
            CheckOutResultModel checkOutResultModel)> GetPayMethodTask(
            ICoreApp coreApp,
            CheckOutResultModel checkOutResultModel,
            string payMethodName,
            IGuestCheckoutPaymentProvider paymentProvider);
    }
}
