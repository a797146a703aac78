/*
 * Fetches orders from the VasWebApi shop endpoint and converts them into ticketing order models.
 * Both methods run the same gate first: a connectivity check, then a check of the converted
 * authentication. Only then do they build an OrdersRequest and call VasWebApi.Orders with a
 * default token that can never be cancelled. They differ in their error enum, in whether an
 * order-state filter is sent, and in how the response is converted.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Orders;
using Ralranor.App.Module.Ticketing.TicketingService.Common;
using Ralranor.App.Module.Ticketing.TicketingService.Utilities;
using Ralranor.Api.Core.Contracts;
using OrdersRequest = Ralranor.App.Module.VasWebApi.Models.Shop.OrdersRequest;
using VasOrderStates = Ralranor.App.Module.VasWebApi.Models.Shop.OrderStates;
using VasOrder = Ralranor.App.Module.VasWebApi.Models.ProductSearch.Order;
using Ralranor.App.Core.Contracts;

// ReSharper disable HeuristicUnreachableCode
// ReSharper disable ConstantNullCoalescingCondition
// ReSharper disable ConstantConditionalAccessQualifier
namespace Ralranor.App.Module.Ticketing.TicketingService
{
    public partial class TicketingService : ITicketingService
    {
        /// <summary>
        /// Failures map as follows: no connection gives the common NoConnection error, a failed
        /// authentication check gives MissingIdentifier, and an unsuccessful response gives the
        /// specific ConnectionError.
        /// </summary>
        public async Task<IResult<IEnumerable<IOrder>, GetOrdersErrors>> GetOrdersByOrderNumbersList(
            IAuthentication auth, IEnumerable<long> orderNumbersList, AsyncState asyncState = null)
        {
            if (await _connectivityChecker.CheckConnectionAsync() == ConnectivityError.NoConnection)
            {
                return TicketingServiceResult<IEnumerable<IOrder>, GetOrdersErrors>.CreateCommonError(CommonError.NoConnection);
            }

            if (!VasWebApi.CheckAuthentication(TicketingServiceModelsToWebApiModelsConverter.ConvertAuthentication(auth)))
            {
                return TicketingServiceResult<IEnumerable<IOrder>, GetOrdersErrors>.CreateCommonError(CommonError.MissingIdentifier);
            }

            var requestOrder = new OrdersRequest
            {
                OrderNumbers = orderNumbersList
            };

            var result = await VasWebApi.Orders(requestOrder,
                TicketingServiceModelsToWebApiModelsConverter.ConvertAuthentication(auth),
                new System.Threading.CancellationToken());

            if (result.Success)
            {
                // A first returned order with OrderNumber 0 marks the whole response as
                // NoValidOrders. If Content is null or empty, the left side is null, and null == 0
                // is false. For example, an empty list skips this return and goes on to
                // conversion.
                if (result.Content?.FirstOrDefault()?.OrderNumber == 0)
                    return TicketingServiceResult<IEnumerable<IOrder>, GetOrdersErrors>.CreateSpecificError(GetOrdersErrors.NoValidOrders);

                // The whole content list goes to ConvertOrders in one call, together with this
                // service and a freshly converted authentication.
                var orders = WebApiModelsToTicketingServiceModelsConverter.ConvertOrders(_timeService, _productService, null, this, result.Content,
                    TicketingServiceModelsToWebApiModelsConverter.ConvertAuthentication(auth));

                return TicketingServiceResult<IEnumerable<IOrder>, GetOrdersErrors>.CreateSuccess(orders, null);
            }

            return TicketingServiceResult<IEnumerable<IOrder>, GetOrdersErrors>.CreateSpecificError(GetOrdersErrors.ConnectionError);
        }

        /// <summary>
        /// Unlike the method above, this one can also send an optional order state and converts
        /// each order separately.
        /// </summary>
        public async Task<IResult<IEnumerable<IOrder>, RetrievalError>> GetOrders(
            IAuthentication auth, Contracts.Orders.OrdersRequestTs orderParameterTs,
            AsyncState asyncState = null)
        {
            var connectionState = await _connectivityChecker.CheckConnectionAsync();
            if (connectionState == ConnectivityError.NoConnection)
            {
                return TicketingServiceResult<IEnumerable<IOrder>, RetrievalError>.CreateCommonError(
                    CommonError.NoConnection);
            }

            var authenticationWebApi = TicketingServiceModelsToWebApiModelsConverter.ConvertAuthentication(auth);
            if (!VasWebApi.CheckAuthentication(authenticationWebApi))
            {
                return TicketingServiceResult<IEnumerable<IOrder>, RetrievalError>.CreateCommonError(
                    CommonError.MissingIdentifier);
            }

            // This is checked only after CheckAuthentication, and it returns a null result rather
            // than an IResult, so callers must handle a null.
            if (auth == null)
            {
                return null;
            }

            // The local function captures authenticationWebApi, so every VAS order is converted
            // with the same credentials that were checked above.
            IOrder ConvertOrder(VasOrder orderVas) => 
                WebApiModelsToTicketingServiceModelsConverter.ConvertOrder(_timeService, _productService, this, orderVas, authenticationWebApi, null);

            // The state is converted by a numeric enum cast, so the two enums must keep matching
            // values. A null state stays null in the request.
            var ordersRequestModel = new OrdersRequest
            {
                OrderNumbers = orderParameterTs.OrderNumbers, 
                OrderState = orderParameterTs.OrderState == null
                    ? (VasOrderStates?) null
                    : (VasOrderStates?) orderParameterTs.OrderState.Value
            };

            var ordersResponse = await VasWebApi.Orders(ordersRequestModel, authenticationWebApi,
                new System.Threading.CancellationToken());

            if (ordersResponse.Success)
            {
                // Select is lazy, so ConvertOrder runs only when the caller enumerates the result,
                // and it runs again on each enumeration.
                var orders = ordersResponse.Content.Select(ConvertOrder);
                return TicketingServiceResult<IEnumerable<IOrder>, RetrievalError>.CreateSuccess(orders);
            }

            // A failed response maps here to the common DeviceCommunicationError, not to the
            // specific ConnectionError used above.
            return TicketingServiceResult<IEnumerable<IOrder>, RetrievalError>.CreateCommonError(CommonError.DeviceCommunicationError);
        }
    }
}
