using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Orders;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Shop;
using ModuleContractCommon = Ralranor.App.Module.Ticketing.Contracts.Common;
using ModuleContractUser = Ralranor.App.Module.Ticketing.Contracts.User;
using ModuleContractPayment = Ralranor.App.Module.Ticketing.Contracts.Payment;

using System.Threading.Tasks;
using Ralranor.App.Module.Ticketing.Contracts.Products;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.ProductParameter;

namespace Ralranor.App.Module.Ticketing.TicketingService.Strategy.Orders
{
    /// <summary>
    /// Order payment and reservation flows. The ticketing service is passed in on every call rather
    /// than held by the strategy. Reservation calls produce an order that ProcessReserveOrder or
    /// ConfirmReservation completes later.
    /// </summary>
    public interface IOrderStrategy
    {
        /// <summary>
        /// Pays the order by restore discounts, triggers the Confirm endpoint and writes new OrderNumber and OrderAccessToken in the Orders contract.
        /// </summary>
        /// <param name="ticketingService">The ticketing service</param>
        /// <param name="payOrderRequest">Object containing the order and the possible payMethod and numberOfItemsRequested</param>
        /// <returns>
        /// <para>
        /// Object containing the new OrderNumber and OrderAccessToken (if purchased without registration) and potential Errors (CommonError, ConfirmOrderError) - which are null if no error appears
        /// </para>
        /// <para>
        /// For legacy support: Object containing the new OrderNumber as OrderId and potential Errors (CommonError, ConfirmOrderError)
        /// </para>
        /// </returns>
        Task<OrderResult> PayOrder(ITicketingService ticketingService, PayOrderRequest payOrderRequest);

        /// <summary>
        /// Executes a prior reserved order with the number of items requested.
        /// </summary>
        /// <param name="ticketingService">The ticketing service.</param>
        /// <param name="processPayOrderRequest">Object containing all necessary props to process the reservation</param>
        /// <returns>
        /// <para>
        /// Object containing the new OrderNumber and OrderAccessToken (if purchased without registration) and potential Errors (CommonError, ConfirmOrderError) - which are null if no error appears
        /// </para>
        /// <para>
        /// For legacy support: Object containing the new OrderNumber as OrderId and potential Errors (CommonError, ConfirmOrderError)
        /// </para>
        /// </returns>
        Task<OrderResult> ProcessPayOrder(ITicketingService ticketingService, ProcessPayOrderRequest processPayOrderRequest);

        /// <summary>
        /// Pays the order by restore discounts, triggers the Confirm endpoint and writes new OrderNumber and OrderAccessToken in the Orders contract.
        /// </summary>
        /// <param name="ticketingService">The ticketing service.</param>
        /// <param name="reserveOrderRequest">Object containing the order and the possible payMethod</param>
        /// <returns>
        /// <para>
        /// Object containing the new OrderNumber and OrderAccessToken (if purchased without registration) and potential Errors (CommonError, ConfirmOrderError) - which are null if no error appears
        /// </para>
        /// <para>
        /// For legacy support: Object containing the new OrderNumber as OrderId and potential Errors (CommonError, ConfirmOrderError)
        /// </para>
        /// </returns>
        Task<OrderResult> ReserveOrder(ITicketingService ticketingService, ReserveOrderRequest reserveOrderRequest);

        /// <summary>
        /// Restores discounts and confirms a prior reserved order in a since must be paid within 15 minutes.  
        /// </summary>
        /// <param name="ticketingService">The ticketing service</param>
        /// <param name="request">Object containing the order and the possible payMethod</param>
        Task<bool> ConfirmReservation(ITicketingService ticketingService, IConfirmReservationRequest request);

        /// <summary>
        /// Processes a paused order items cart.
        /// </summary>
        /// <param name="ticketingService">The ticketing service.</param>
        /// <param name="processReserveOrderRequest">Object containing the order and the possible payMethod</param>
        /// <returns>
        /// <para>
        /// Object containing the new OrderNumber and OrderAccessToken (if purchased without registration) and potential Errors (CommonError, ConfirmOrderError) - which are null if no error appears
        /// </para>
        /// <para>
        /// For legacy support: Object containing the new OrderNumber as OrderId and potential Errors (CommonError, ConfirmOrderError)
        /// </para>
        /// </returns>
        Task<OrderResult> ProcessReserveOrder(ITicketingService ticketingService, ProcessReserveOrderRequest processReserveOrderRequest);
    }
}
