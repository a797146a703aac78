/*
 * Registers Google Pay as a pay method with the backend web API, and prepares the request model
 * for paying an order. The signed-in and guest registration paths both type-check their parameters
 * and build a RegisterPayMethodModel with charge card type GooglePay. Both then hand it to a
 * private overload, which calls the web API and maps the response to a success or a typed error.
 * The protected virtual helpers put a PayOrderRequestModel together from a pay model, so a
 * subclass can replace single parts. Guest checkout start and reservation are not offered.
 */
using Ralranor.App.Module.Payment.BaseImplementations.GooglePay;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Contracts.Payment;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.WebApi;
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Ralranor.App.Module.Payment.GooglePay
{
    public class GooglePayPaymentProvider : IGooglePayPaymentProvider
    {
        /// <summary>
        /// Only its UnknownError text is read, as the message resource for each registration error.
        /// </summary>
        private readonly GooglePayConfig _config;
        private readonly IVasWebApi _webApi;

        public GooglePayPaymentProvider(
            IVasWebApi webApi,
            GooglePayConfig config)
        {
            _webApi = webApi;
            _config = config;
        }

        public PaymentProviderIdentifier Identifier => PaymentProviderIdentifier.GooglePay;


        /// <summary>
        /// Works only with GooglePayPayMethodParameters. Any other parameter type returns a
        /// WrongParameterType result and makes no web call.
        /// </summary>
        public async Task<IRegisterPayMethodResult> RegisterPayMethod(PayMethodParameters parameters, IAuthentication auth = null, CancellationToken ct = default)
        {

            if (parameters is GooglePayPayMethodParameters googlePayParameters)
            {

                // AccountId is read from _webApi.Session.Credentials.Email, so the session must
                // hold credentials when this runs.
                var registerPayMethodModel = new RegisterPayMethodModel
                {
                    ChargeCardType = ChargeCardTypeEnum.GooglePay,
                    Firstname = googlePayParameters.FirstName,
                    Lastname = googlePayParameters.LastName,
                    Info = "GooglePay",
                    AccountId = _webApi.Session.Credentials.Email
                };

                // The auth and ct arguments pass unchanged to the private overload, which makes
                // the web call and maps its response.
                return await RegisterPayMethod(registerPayMethodModel, auth, ct);

            }
            return RegisterPayMethodResult.CreateError(RegisterPayMethodError.WrongParameterType, "Parameter type is wrong. Needs to be GooglePayPayMethodParameters", null);
        }


        /// <summary>
        /// Copies each device and frontend field from the pay model's statistic. A missing
        /// statistic or a null field becomes an empty string, so none of these request fields is
        /// null.
        /// </summary>
        protected virtual EndpointStatistic CreateEndpointStatistic(IPaymentProviderPayModel payModel)
        {
            return new EndpointStatistic
            {
                DeviceManufacturer = payModel.EndpointStatistic?.DeviceManufacturer ?? "",
                DeviceName = payModel.EndpointStatistic?.DeviceName ?? "",
                Frontend = payModel.EndpointStatistic?.Frontend ?? "",
                FrontendOs = payModel.EndpointStatistic?.FrontendOs ?? "",
                FrontendOsVersion = payModel.EndpointStatistic?.FrontendOsVersion ?? "",
                FrontendVersion = payModel.EndpointStatistic?.FrontendVersion ?? ""
            };
        }

        /// <summary>
        /// Traveller data and ticket control are built one after the other from the pay model by
        /// OnlineTicketRequestModelHelper, each with a null first argument.
        /// DoNotCreateTicketOnPurchase is copied unchanged.
        /// </summary>
        protected virtual async Task<OnlineTicketRequest> CreateOnlineTicketRequest(IPaymentProviderPayModel payModel)
        {
            var travellerDataModel = await OnlineTicketRequestModelHelper.CreateTravellerData(null, _webApi, payModel);
            var ticketControlModel = await OnlineTicketRequestModelHelper.CreateTicketControlModel(null, _webApi, payModel);
            var onlineTicketRequest = new OnlineTicketRequest
            {
                TicketControl = ticketControlModel,
                TravellerData = travellerDataModel,
                DoNotCreateTicketOnPurchase = payModel.DoNotCreateTicketOnPurchase
            };
            return onlineTicketRequest;
        }

        /// <summary>
        /// Null leaves the order confirmation mail setting open in the request, and an override can
        /// return true or false instead.
        /// </summary>
        protected virtual Task<bool?> HasToSendOrderConfirmation()
        {
            return Task.FromResult<bool?>(null);
        }

        /// <summary>
        /// The pay method id and external reference come from payModel.PayMethod, and the order
        /// number comes from payModel.Order, so both must be set. ThirdPartyData takes PaymentData
        /// only when it is a string; any other type yields null. The online ticket is awaited
        /// before the confirmation flag.
        /// </summary>
        protected virtual async Task<PayOrderRequestModel> CreatePayOrderRequestModel(IPaymentProviderPayModel payModel)
        {
            return new PayOrderRequestModel
            {
                PayMethodId = payModel.PayMethod.Ident,
                ExternalReferenceNumber = payModel.PayMethod.ExternalReferenceNumber,
                OnlineTicket = await CreateOnlineTicketRequest(payModel),
                OrderNumber = payModel.Order.OrderNumber,
                EndpointStatistic = CreateEndpointStatistic(payModel),
                ThirdPartyData = payModel.PaymentData as string,
                SendInvoice = payModel.SendInvoice,
                SendOrderConfirmationMail = await HasToSendOrderConfirmation()
            };
        }

        public virtual Task<IPayResult> Pay(IPaymentProviderPayModel payModel)
        {
            return Task.FromResult<IPayResult>(null);
        }

        /// <summary>
        /// Always completes with a PaymentProviderNotSupported error and makes no web call.
        /// </summary>
        public virtual Task<IGuestCheckOutPayMethodResult> GuestCheckoutStart(PayMethodParameters parameters, CancellationToken ct = default)
        {
            return Task.FromResult<IGuestCheckOutPayMethodResult>(GuestCheckOutPayMethodResult.CreateError(GuestCheckOutError.PaymentProviderNotSupported));
        }

        /// <summary>
        /// Works like the signed-in registration, except that the account id is the email from the
        /// guest info and the web call is made without authentication.
        /// </summary>
        public async Task<IRegisterPayMethodResult> GuestCheckoutFinish(IGuestCheckoutRegisterPayMethodInfo payMethodParams, CancellationToken ct = default)
        {

            if (payMethodParams is GooglePayGuestCheckoutRegisterPayMethodInfo googlePayCheckoutParameters)
            {

                var registerPayMethodModel = new RegisterPayMethodModel
                {
                    ChargeCardType = ChargeCardTypeEnum.GooglePay,
                    Firstname = googlePayCheckoutParameters.FirstName,
                    Lastname = googlePayCheckoutParameters.LastName,
                    Info = "GooglePay",
                    AccountId = googlePayCheckoutParameters.Email
                };

                return await RegisterPayMethod(registerPayMethodModel, null, ct);

            }
            return RegisterPayMethodResult.CreateError(RegisterPayMethodError.WrongParameterType, "Parameter type is wrong. Needs to be GooglePayGuestCheckoutRegisterPayMethodInfo", null);
        }

        /// <summary>
        /// Throws NotSupportedException directly instead of returning a faulted task.
        /// </summary>
        public Task<IPayResult> Reserve(IPaymentProviderPayModel payModel)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Checks the response in a fixed order: success with content, then timeout, then
        /// connection loss, then everything else. Each error result carries the response's error
        /// code if there is one, and _config.UnknownError as its text.
        /// </summary>
        private async Task<IRegisterPayMethodResult> RegisterPayMethod(RegisterPayMethodModel registerPayMethodModel, IAuthentication auth = null, CancellationToken ct = default)
        {
            var response = await _webApi.RegisterPayMethod(registerPayMethodModel, auth, ct);
            // A successful response with null content does not count as success. It falls through
            // the later checks and, with no timeout status or matching exception, ends as
            // UnknownError.
            if (response.Success && response.Content != null)
            {
                return RegisterPayMethodResult.Create(response.Content);
            }
            else if (response.HttpStatus == HttpStatusCode.RequestTimeout || response.Exception?.GetType() == typeof(TaskCanceledException))
            {
                // timeout errors have no error text and no error code as calls does not return
                return RegisterPayMethodResult.CreateError(RegisterPayMethodError.TimeOut, null, _config.UnknownError, response.Error?.Code);
            }
            else if (response.Exception?.GetType() == typeof(HttpRequestException))
            {
                // in case there is no connection to server, errors have no error text and no error code as calls does not return
                return RegisterPayMethodResult.CreateError(RegisterPayMethodError.ConnectionLoss, null, _config.UnknownError, response.Error?.Code);
            }
            else
            {
                // Also reached when the exception is a subclass of TaskCanceledException or
                // HttpRequestException. The checks above compare exact types with GetType, so
                // derived types do not match them.
                return RegisterPayMethodResult.CreateError(RegisterPayMethodError.UnknownError, null, _config.UnknownError, response.Error?.Code);
            }
        }
    }
}
