using System.Threading;
using System.Threading.Tasks;
using Ralranor.App.Module.VasWebApi.WebApi;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.Ticketing.Contracts.Products;
using Ralranor.App.Module.Ticketing.Contracts;

namespace Ralranor.App.Module.Ticketing.TicketingService.Strategy.PayMethods
{
    /// <summary>
    /// Adds the actual payment and reservation calls to the shared payment method operations. Both
    /// calls accept the same optional arguments, so they can be swapped by the caller.
    /// </summary>
    public interface IPayMethodsStrategy : IPayMethodsBaseStrategy
    {
        /// <summary>
        /// Makes the actual payment with the VAS API
        /// </summary>
        /// <param name="order">Complete order containing price information and OrderItems from the searched products</param>
        /// <param name="payMethod">Payment method which will be used</param>
        /// <param name="doNotCreateTicketOnPurchase">Value which indecates wether a ticket should be created of the Purchase</param>
        /// <param name="auth">Optional Authentication object</param>
        /// <param name="ct">Cancellation Token</param>
        /// <returns>Returns if the payment has been successful or not including reponsecodes, redirect links etc</returns>
        Task<IPayResult> MakePayment(Order order, VasWebApi.Contracts.Payment.IWebApiPayMethod payMethod, bool doNotCreateTicketOnPurchase = false, IAuthentication auth = null, CancellationToken ct = default, object paymentData = null, IEntitlementReference referenceData = null, EndpointStatistics endpointStatistic = null);
        
        /// <summary>
        /// Makes the reservation with the VAS API
        /// </summary>
        /// <param name="order">Complete order (NOT YET AUTHORISED) containing price information and OrderItems from the searched products</param>
        /// <param name="payMethod">Payment method which will be used</param>
        /// <param name="doNotCreateTicketOnPurchase">Value which indecates wether a ticket should be created of the Purchase</param>
        /// <param name="auth">Optional Authentication object</param>
        /// <param name="ct">Cancellation Token</param>
        /// <returns>Returns if the reservation has been successful or not including reponsecodes, redirect links etc</returns>
        Task<IPayResult> MakeReservation(Order order, VasWebApi.Contracts.Payment.IWebApiPayMethod payMethod, bool doNotCreateTicketOnPurchase = false, IAuthentication auth = null, CancellationToken ct = default, object paymentData = null, IEntitlementReference referenceData = null, EndpointStatistics endpointStatistic = null);
    }   
}
