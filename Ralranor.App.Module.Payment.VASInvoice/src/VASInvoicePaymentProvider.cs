/*
 * Pays an order by invoice through the VAS web API. Pay builds a PayOrderRequest from the pay
 * model, sends it with CommonPayOrder and maps the response to a VASInvoicePayResult. The
 * protected virtual builders are hooks that subclasses can override to change the online ticket,
 * the endpoint statistic or the order confirmation flag. Registering a pay method and reserving
 * both throw NotSupportedException.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using Ralranor.App.Module.Payment.VASInvoice;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Payment;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.WebApi;

namespace Ralranor.App.Module.Payment.VASInvoice
{
    public class VASInvoicePaymentProvider : IVASInvoicePaymentProvider
    {
        public VASInvoicePaymentProvider(IVasWebApi webApi)
        {
            _webApi = webApi;
        }

        public PaymentProviderIdentifier Identifier => PaymentProviderIdentifier.VASInvoice;

        protected readonly IVasWebApi _webApi;

        /// <summary>
        /// The base passes on the statistics already held by the pay model, unchanged.
        /// </summary>
        protected virtual EndpointStatistic CreateEndpointStatistic(IPaymentProviderPayModel payModel)
        {
            return payModel.WebApiEndpointStatistics;
        }

        protected virtual async Task<OnlineTicketRequest> CreateOnlineTicketRequest(
           IPaymentProviderPayModel payModel)
        {
            return await OnlineTicketRequestModelHelper.CreateOnlineTicketRequest(_webApi, payModel);
        }

        protected virtual Task<bool?> HasToSendOrderConfirmation()
        {
            // The base returns null, so SendOrderConfirmationMail carries no value; a subclass can
            // override this to give true or false.
            return Task.FromResult<bool?>(null);
        }

        protected virtual async Task<PayOrderRequest> CreatePayOrderRequest(IPaymentProviderPayModel payModel)
        {
            // The online ticket is built here and kept in the request, so a successful Pay returns
            // that same ticket object in its result.
            return new PayOrderRequest
            {
                PaymethodId = payModel.PayMethod.Ident,
                ExternalReferenceNumber = payModel.PayMethod.ExternalReferenceNumber,
                OnlineTicket = await CreateOnlineTicketRequest(payModel),
                OrderNumber = payModel.Order.OrderNumber,
                EndpointStatistic = CreateEndpointStatistic(payModel),
                SendInvoice = payModel.SendInvoice,
                SendOrderConfirmationMail = await HasToSendOrderConfirmation()
            };
        }

        public async Task<IPayResult> Pay(IPaymentProviderPayModel payModel)
        {
            var request = await CreatePayOrderRequest(payModel);

            var response = await _webApi.CommonPayOrder(request, payModel.Auth, payModel.Ct);

            // Checks run from most specific to most general: success, then timeout, then an
            // exception whose exact type is HttpRequestException (derived types fail the GetType
            // comparison), then a service error, then a fallback.
            if (response != null && response.Success)
            {
                return VASInvoicePayResult.Create(response.Content, request.OnlineTicket);
            }
            else if (HttpUrlTools.IsTimeoutError(response))
            {
                // A timeout gives PayError.TimeOut with an empty error code and the enum name as
                // the message.
                return VASInvoicePayResult.CreateError("", Ticketing.Contracts.Common.CommonError.Timeout.ToString(), null, response.Exception, PayError.TimeOut);
            }
            else if (response.Exception?.GetType() == typeof(System.Net.Http.HttpRequestException))
            {
                return VASInvoicePayResult.CreateError("", Ticketing.Contracts.Common.CommonError.NoConnectivity.ToString(), null, response.Exception, PayError.ConnectionLoss);
            }
            else if (response.Error != null)
            {
                // No PayError is passed, so CreateError reports PayError.UnknownError along with the
                // service's third-party code.
                return VASInvoicePayResult.CreateError(response.Error.ThirdPartyErrorCode, Ticketing.Contracts.Common.CommonError.Unknown.ToString(), null, response.Exception);
            }
            else
            {
                // With no service error to read, this gives PayError.UnknownError with an empty
                // error code.
                return VASInvoicePayResult.CreateError("", Ticketing.Contracts.Common.CommonError.Unknown.ToString(), null, response.Exception);
            }
        }

        /// <summary>
        /// An invoice needs no registered pay method, so nothing is registered.
        /// </summary>
        public Task<IRegisterPayMethodResult> RegisterPayMethod(PayMethodParameters parameters, IAuthentication auth = null, CancellationToken ct = default(CancellationToken))
        {
            throw new NotSupportedException();
        }

        public Task<IPayResult> Reserve(IPaymentProviderPayModel payModel)
        {
            // Always throws, so callers cannot use this provider to reserve.
            throw new NotSupportedException();
        }
    }
}
