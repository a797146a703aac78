/*
 * Acts as the LogPay payment provider: it registers pay methods, pays or reserves orders, and
 * turns the app's creation data into LogPay parameter objects. Registration dispatches on the
 * runtime type of the parameters, sending the LogPay direct and web-view types to the register
 * helper and the PayPal types to the Braintree provider. Pay and Reserve share PayOrReserve. That
 * method builds a PayOrderRequestModel through protected virtual hooks for the endpoint statistic,
 * the online ticket request and the order-confirmation flag, then hands it to the pay helper. Both
 * helpers are created in the constructor around the same web API instance.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.Payment.LogPay.Models;
using Ralranor.App.Module.Payment.LogPay.Utilities;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Contracts.Payment;
using Ralranor.App.Module.VasWebApi.WebApi;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.Api.Core.Contracts;
using IPaymentProvider = Ralranor.App.Module.Payment.IPaymentProvider;
using IRegisterPayMethodResult = Ralranor.App.Module.Payment.IRegisterPayMethodResult;
using RegisterPayMethodResult = Ralranor.App.Module.Payment.RegisterPayMethodResult;
using Ralranor.App.Module.Payment.Braintree;
using Gender = Ralranor.App.Module.Ticketing.Contracts.Common.Gender;
using Ralranor.App.Module.Payment.Braintree.PayMethods;
using LogpayPaymethodType = Ralranor.App.Module.Payment.LogPay.LogpayPaymethodType;
using Ralranor.App.Module.VasWebApi.Models.LogPay;
using Ralranor.App.Module.Payment.BaseImplementations.ApplePay;

namespace Ralranor.App.Module.Payment.LogPay
{
    public class LogPayPaymentProvider : ILogPayPayMethodParameterCreator, ILogPayPaymentProvider, IApplePayPaymentProviderTransaction, IPaymentProvider
    {
        protected readonly LogPayTextConfiguration _textConfig;
        protected readonly IVasWebApi _webApi;
        private readonly IBraintreePaymentProvider _braintreePaymentProvider;
        /// <summary>
        /// Protected and not readonly, so a subclass can swap the registration helper after
        /// construction.
        /// </summary>
        protected LogPayRegisterPayMethodHelper _registerHelper;
        /// <summary>
        /// Handles the actual pay, reserve and complete calls against the web API. PayOrReserve
        /// depends on it for every request.
        /// </summary>
        protected LogPayPaymentProviderPayHelper _payHelper;
        public IAppLog AppLog { get; }
        public PaymentProviderIdentifier Identifier { get; }

        public LogPayPaymentProvider(IAppLog appLog, LogPayTextConfiguration textConfig, IVasWebApi webApi, IBraintreePaymentProvider braintreePaymentProvider)
        {
            _textConfig = textConfig;
            AppLog = appLog;
            _webApi = webApi;
            _braintreePaymentProvider = braintreePaymentProvider;
            _registerHelper = new LogPayRegisterPayMethodHelper(_webApi, null, null);
            _payHelper = new LogPayPaymentProviderPayHelper(_webApi, _textConfig);
        }


        /// <summary>
        /// Cases are tried top to bottom and the first type match wins. A null argument, or any
        /// type not listed, throws an ArgumentException whose message is "parameters". Both PayPal
        /// parameter types are forwarded unchanged to the Braintree provider with the same auth and
        /// cancellation token.
        /// </summary>
        public async Task<IRegisterPayMethodResult> RegisterPayMethod(PayMethodParameters parameters, IAuthentication auth = null, CancellationToken ct = default(CancellationToken))
        {
            switch (parameters)
            {
                case null:
                    throw new ArgumentException("parameters");
                case LogpayDirectPaymethodCreationParameters directPaymethodCreation:
                    {
                        var payMethod = await _registerHelper.RegisterDirectLogpay(directPaymethodCreation, auth, ct);
                        return payMethod;
                    }
                case Braintree.PayPalFuturePaymentPayMethodParameters prePaidPayPalParameter:
                    {
                        var payMethod = await _braintreePaymentProvider.RegisterPayMethod(prePaidPayPalParameter, auth, ct);
                        return payMethod;
                    }
                case PayPalSinglePaymentPayMethodParameters singlePaymentPayPalParameter:
                    {
                        var payMethod = await _braintreePaymentProvider.RegisterPayMethod(singlePaymentPayPalParameter, auth, ct);
                        return payMethod;
                    }
                case LogPayPrepaidParameters prepaid:
                    {
                        IRegisterPayMethodResult result = await _registerHelper.RegisterPrepaidViaWebView(prepaid, auth, ct);
                        return result;
                    }
                case LogPayCreditCardExternalParameters cardParameters:
                    {
                        IRegisterPayMethodResult result = await _registerHelper.RegisterCreditCardViaWebView(cardParameters, auth, ct);
                        return result;
                    }
                case LogPayAmazonPayParameters amazonPayParameters:
                    {
                        IRegisterPayMethodResult result = await _registerHelper.RegisterAmazonViaWebView(amazonPayParameters, auth, ct);
                        return result;
                    }
                case LogPaySepaExternalParameters sepaParameters:
                    {
                        IRegisterPayMethodResult result = await _registerHelper.RegisterSepaViaWebView(sepaParameters, auth, ct);
                        return result;
                    }
                default:
                    throw new ArgumentException("parameters");
            }
        }

        /// <summary>
        /// Differs from Reserve only in passing isReservation as false to PayOrReserve.
        /// </summary>
        public async Task<IPayResult> Pay(IPaymentProviderPayModel payModel)
        {
            IPayResult payResult = await PayOrReserve(payModel, false);
            return payResult;
        }

        public async Task<IPayResult> Reserve(IPaymentProviderPayModel payModel)
        {
            IPayResult payResult = await PayOrReserve(payModel, true);
            return payResult;
        }

        /// <summary>
        /// Returns the statistics already on the pay model unchanged. A subclass can override it to
        /// supply its own.
        /// </summary>
        protected virtual EndpointStatistic CreateEndpointStatistic(IPaymentProviderPayModel payModel)
        {
            EndpointStatistic endpointStatistic = payModel.WebApiEndpointStatistics;
            return endpointStatistic;
        }

        /// <summary>
        /// Builds the traveller data and then the ticket control, passing null as the first
        /// argument to each helper. It copies DoNotCreateTicketOnPurchase so the web API can skip
        /// ticket creation during purchase.
        /// </summary>
        protected virtual async Task<OnlineTicketRequest> CreateOnlineTicketRequest(IPaymentProviderPayModel payModel)
        {
            var travellerData = await OnlineTicketRequestModelHelper.CreateTravellerData(null, _webApi, payModel);
            var ticketControl = await OnlineTicketRequestModelHelper.CreateTicketControlModel(null, _webApi, payModel);

            var newTicket = new OnlineTicketRequest
            {
                TicketControl = ticketControl,
                TravellerData = travellerData,
                DoNotCreateTicketOnPurchase = payModel.DoNotCreateTicketOnPurchase
            };
            return newTicket;
        }

        /// <summary>
        /// Returning null leaves SendOrderConfirmationMail without a value in the request unless a
        /// subclass overrides this hook.
        /// </summary>
        protected virtual Task<bool?> HasToSendOrderConfirmation()
        {
            return Task.FromResult<bool?>(null);
        }

        /// <summary>
        /// Dereferences payModel.PayMethod and payModel.Order. PayOrReserve checks only PayMethod
        /// beforehand, so a null Order throws here, and that exception is caught there and reported
        /// as an unknown error. ThirdPartyData is the text form of PaymentData, or null when there
        /// is none.
        /// </summary>
        protected virtual async Task<PayOrderRequestModel> CreatePayOrderRequestModel(IPaymentProviderPayModel payModel)
        {
            PayOrderRequestModel model = new PayOrderRequestModel()
            {
                PayMethodId = payModel.PayMethod.Ident,
                ExternalReferenceNumber = payModel.PayMethod.ExternalReferenceNumber,
                OnlineTicket = await CreateOnlineTicketRequest(payModel),
                OrderNumber = payModel.Order.OrderNumber,
                EndpointStatistic = CreateEndpointStatistic(payModel),
                ThirdPartyData = payModel.PaymentData?.ToString(),
                SendInvoice = payModel.SendInvoice
            };
            // Runs after the initializer, so the hooks are called in the order online ticket,
            // endpoint statistic, confirmation flag.
            model.SendOrderConfirmationMail = await HasToSendOrderConfirmation();
            return model;
        }

        /// <summary>
        /// A missing pay method returns a generic unknown-error result without calling the web API.
        /// Exceptions from building the request or from the pay helper are logged when AppLog is
        /// set and then swallowed.
        /// </summary>
        protected virtual async Task<IPayResult> PayOrReserve(IPaymentProviderPayModel payModel, bool isReservation)
        {
            try
            {
                if (payModel.PayMethod == null) { return LogPayPayResult.CreateError("", null, _textConfig.UnknownError, null); }
                var payOrderRequest = await CreatePayOrderRequestModel(payModel);
                
                // CompletePayOrder finishes an order already started under PayId. Otherwise a new
                // payment or reservation starts, with the redirect URLs for the payment page. A
                // null ChargeCardType is sent as Unknown.
                return payModel.CompletePayOrder
                    ? isReservation ? await _payHelper.CompleteReservationOrder(payOrderRequest, payModel.PayId, payModel.Auth, payModel.Ct) : await _payHelper.CompletePayOrder(payOrderRequest, payModel.PayId, payModel.Auth, payModel.Ct)
                    : await _payHelper.PayOrReserve(payOrderRequest, payModel.PayMethod.ChargeCardType ?? ChargeCardTypeEnum.Unknown, isReservation, payModel.Auth, payModel.Ct, payModel.SuccessUrl, payModel.CancelUrl, payModel.FailUrl);
            }
            catch (Exception ex)
            {
                AppLog?.Ex(ex);
            }
            // Reached only after a caught exception, because every path inside the try returns.
            // The caller gets the same generic UnknownError result as for a missing pay method.
            return LogPayPayResult.CreateError("", null, _textConfig.UnknownError, null);
        }


        /// <summary>
        /// Returns null when the argument is not PrepaidCreationParameters, including when it is
        /// null. Country is always DE, and City and PostalCode are mapped to Place and PostCode.
        /// </summary>
        public PayMethodParameters CreatePrePaidParameter(IPayMethodCreationParameters creationParameters)
        {
            var parameters = creationParameters as PrepaidCreationParameters;
            if (parameters != null)
            {
                LogPayPrepaidParameters directParameters = new LogPayPrepaidParameters
                {
                    Firstname = parameters.FirstName,
                    Lastname = parameters.LastName,
                    Birth = parameters.BirthDate,
                    Email = parameters.EMail,
                    Gender = parameters.Gender,
                    Street = parameters.Street,
                    Housenumber = parameters.HouseNumber,
                    Place = parameters.City,
                    PostCode = parameters.PostalCode,
                    Country = LogpayCountry.DE
                };
                return directParameters;
            }

            return null;
        }

        /// <summary>
        /// Same mapping pattern as the prepaid variant, with DeviceId added. Any other argument
        /// type, or null, gives null.
        /// </summary>
        public PayMethodParameters CreateAmazonPayParameter(IPayMethodCreationParameters creationParameters)
        {
            var parameters = creationParameters as AmazonPayCreationParameters;

            if (parameters != null)
            {
                LogPayAmazonPayParameters amazonParameters = new LogPayAmazonPayParameters
                {
                    Firstname = parameters.FirstName,
                    Lastname = parameters.LastName,
                    Birth = parameters.Birth,
                    Email = parameters.EMail,
                    Street = parameters.Street,
                    Housenumber = parameters.Housenumber,
                    Place = parameters.Place,
                    PostCode = parameters.PostCode,
                    Gender = parameters.Gender,
                    Country = LogpayCountry.DE,
                    DeviceId = parameters.DeviceId
                };

                return amazonParameters;
            }

            return null;
        }

        /// <summary>
        /// Like the Amazon Pay mapping but without DeviceId. Returns null for any other argument
        /// type.
        /// </summary>
        public PayMethodParameters CreateCreditCardWebViewParameter(IPayMethodCreationParameters creationParameters)
        {
            var parameters = creationParameters as CreditCardCreationParameters;
            if (parameters != null)
            {
                LogPayCreditCardExternalParameters externalParameters = new LogPayCreditCardExternalParameters
                {
                    Firstname = parameters.FirstName,
                    Lastname = parameters.LastName,
                    Birth = parameters.Birth,
                    Email = parameters.EMail,
                    Street = parameters.Street,
                    Housenumber = parameters.Housenumber,
                    Place = parameters.Place,
                    PostCode = parameters.PostCode,
                    Gender = parameters.Gender,
                    Country = LogpayCountry.DE
                };

                return externalParameters;
            }

            return null;
        }

        /// <summary>
        /// The only creation mapping here that sets Holder. It joins first and last name with a
        /// space, so "X" and "Y" give "X Y". A null name part becomes empty, so a missing first
        /// name gives " Y".
        /// </summary>
        public PayMethodParameters CreateSepaWebViewParameter(IPayMethodCreationParameters creationParameters)
        {
            var parameters = creationParameters as SepaCreationParameters;
            if (parameters != null)
            {
                LogPaySepaExternalParameters externalParameters = new LogPaySepaExternalParameters()
                {
                    Firstname = parameters.FirstName,
                    Lastname = parameters.LastName,
                    Holder = $"{parameters.FirstName} {parameters.LastName}",
                    Email = parameters.EMail,
                    Birth = parameters.BirthDate,
                    Country = LogpayCountry.DE,
                    Gender = parameters.Gender,
                    Housenumber = parameters.HouseNumber,
                    Place = parameters.City,
                    Street = parameters.Street,
                    PostCode = parameters.PostalCode,
                    DeviceId = parameters.DeviceId
                };

                return externalParameters;
            }

            return null;
        }

        /// <summary>
        /// CountryCode is parsed case-insensitively, so "de" becomes DE. A code that does not parse
        /// keeps DE as the fallback. Unlike CreateSepaWebViewParameter, Holder is left unset. The
        /// filled parameters then go to the request helper together with the success and fail URLs.
        /// </summary>
        public LogPayStartPayMethodRegistrationRequest GetSepaStartRegistrationModel(LogPaySepaStartRegistrationRequest request)
        {
            var country = LogpayCountry.DE;
            if (Enum.TryParse<LogpayCountry>(request.CountryCode, true, out LogpayCountry countryResult))
            {
                country = countryResult;
            }
            LogPaySepaExternalParameters parameters = new LogPaySepaExternalParameters()
            {
                Firstname = request.Firstname,
                Lastname = request.Lastname,
                Birth = request.Birth,
                Email = request.Email,
                PayMethodType = LogpayPaymethodType.Sepa,
                Street = request.Street,
                Place = request.City,
                PostCode = request.PostCode,
                Housenumber = request.Housenumber,
                Gender = request.Gender,
                DeviceId = request?.DeviceId,
                Country = country
            };
            return LogPayRequestHelper.GetSepaStartRegistrationModel(parameters, request.SuccessUrl, request.FailUrl);
        }

    }
}
