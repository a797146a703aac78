/*
 * Adapts the ticketing app's payment requests to the VAS web API: it starts and completes
 * pay-method registrations and pays or reserves orders. Registration calls turn ticketing
 * PayMethodType values into lists of VAS PaymethodType values through
 * ConvertTsPayMethodToVasPayMethod. Pay and Reserve both run PayOrReserve, which builds a
 * PayOrderRequest through the overridable hooks CreatePayOrderRequestModel,
 * CreateOnlineTicketRequest, CreateEndpointStatistic and HasToSendOrderConfirmation, sends it to
 * the pay or reserve endpoint, and wraps the answer via PaymentProviderResult. Failed answers are
 * sorted into timeout, connection loss, known shop error codes and an unknown fallback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Payment;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.WebApi;
using Ralranor.App.Module.Ticketing.Contracts.GenericPayment;
using Ralranor.App.Module.Payment;
using PaymethodType = Ralranor.App.Module.VasWebApi.Models.Payment.PaymethodType;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Payment;

namespace Ralranor.App.Module.GenericPaymentProvider
{
    // ReSharper disable once InconsistentNaming
    public class GenericPaymentProvider : IGenericPaymentProvider
    {
        /// <summary>
        /// The one web API client used for every registration, pay and reserve call, and handed to
        /// OnlineTicketRequestModelHelper when the ticket part of a pay request is built.
        /// </summary>
        protected readonly IVasWebApi _vasWebApi;

        /// <summary>
        /// Defaults to true and is part of IGenericPaymentProvider, so callers can switch it.
        /// </summary>
        public bool UseGenericPaymentProvider { get; set; } = true;

        public GenericPaymentProvider(IVasWebApi vasWebApi)
        {
            _vasWebApi = vasWebApi;
        }

        public async Task<WebApiResponse<StartRegistrationResponse, VasWebApiError>> StartRegisterPayMethod(StartRegistrationParameter registrationParameter,
                                                            IAuthentication auth = null, CancellationToken ct = default(CancellationToken))
        {
            // Stays empty unless a redirect URL is given, in which case the request carries an
            // empty provider-specific parameter map.
            var returnUrls = new Dictionary<string, string>();
            if (registrationParameter != null)
            {
                // Both keys are added as soon as either URL is set: with only SuccessRedirectUrl
                // given, FailureLinkKey is still added and holds the null or empty failure URL.
                if (!string.IsNullOrEmpty(registrationParameter.SuccessRedirectUrl) || !string.IsNullOrEmpty(registrationParameter.FailureRedirectUrl))
                {
                    returnUrls.Add(PaymentProviderConsts.SuccessfullLinkKey, registrationParameter.SuccessRedirectUrl);
                    returnUrls.Add(PaymentProviderConsts.FailureLinkKey, registrationParameter.FailureRedirectUrl);
                }
                // Fields are copied one by one, with Place becoming City; the country code is
                // always "DE" whatever the input.
                var userData = new UserData
                {
                    Name = registrationParameter.Firstname,
                    Surname = registrationParameter.Lastname,
                    DateOfBirth = registrationParameter.DateOfBirth,
                    Email = registrationParameter.Email,
                    Street = registrationParameter.Street,
                    City =  registrationParameter.Place,
                    IsoCountryCode = "DE",
                    HouseNumber = registrationParameter.Housenumber,
                    Zip = registrationParameter.PostCode
                };
                // The conversion runs here, before the web call, so a Type it does not map throws
                // ArgumentOutOfRangeException and no request is sent.
                var startRegistrationRequest = new StartRegistrationRequest
                                               {
                                                   PaymentProviderSpecificParameters = returnUrls,
                                                   PaymethodTypeChoice = ConvertTsPayMethodToVasPayMethod(registrationParameter.Type),
                                                   UserData = userData
                                               };
                return await _vasWebApi.CommonPayMethodStartRegistration(startRegistrationRequest, auth, ct);
            }
            // A null parameter returns null instead of a response, so callers must check for null
            // before reading Success.
            return null;
        }

        // ReSharper disable once UnusedParameter.Local
        public async Task<WebApiResponse<CompleteRegistrationResponse, VasWebApiError>> CompletePayMethodRegistration(CompleteRegistrationParameter registrationParameter, 
            IAuthentication auth = null)
        {
            // SelectMany is deferred: each chosen type is converted, and an unmapped one throws,
            // only when PaymethodTypeChoice is enumerated after this method hands the request on.
            // registrationParameter and its PaymethodTypeChoice must not be null.
            var types = registrationParameter.PaymethodTypeChoice.SelectMany(ConvertTsPayMethodToVasPayMethod);

            var completeRegistrationRequest = new CompleteRegistrationRequest
                                              {
                                                  PaymentProviderSpecificParameters = registrationParameter.PaymentProviderSpecificParameters,
                                                  PaymethodTypeChoice = types
                                              };
            // No cancellation token is passed, so this call cannot be cancelled from here.
            return await _vasWebApi.CommonPayMethodCompleteRegistration(completeRegistrationRequest, auth);
        }

        /// <summary>
        /// Pay and Reserve differ only in the flag that picks the web API endpoint inside
        /// PayOrReserve.
        /// </summary>
        public async Task<IPayResult> Pay(IPaymentProviderPayModel payRequest)
        {
            return await PayOrReserve(payRequest, false);
        }

        public async Task<IPayResult> Reserve(IPaymentProviderPayModel reserveRequest)
        {
            return await PayOrReserve(reserveRequest, true);
        }

        /// <summary>
        /// Overridable hook; by default the statistics object is taken unchanged from the pay
        /// model.
        /// </summary>
        protected virtual EndpointStatistic CreateEndpointStatistic(IPaymentProviderPayModel payModel)
        {
            return payModel.WebApiEndpointStatistics;
        }

        /// <summary>
        /// Overridable hook; the returned request goes into the PayOrderRequest and is later
        /// attached to a successful result.
        /// </summary>
        protected virtual async Task<OnlineTicketRequest> CreateOnlineTicketRequest(IPaymentProviderPayModel payModel)
        {
            return await OnlineTicketRequestModelHelper.CreateOnlineTicketRequest(_vasWebApi, payModel);
        }

        /// <summary>
        /// Overridable hook; the base returns null, which is copied as it is into
        /// SendOrderConfirmationMail.
        /// </summary>
        protected virtual Task<bool?> HasToSendOrderConfirmation()
        {
            // keep current implementation
            return Task.FromResult<bool?>(null);
        }

        /// <summary>
        /// Assembles the request from the pay model and the hooks above; PayOrReserve guarantees
        /// PayMethod is not null, but payModel.Order must also be set. The ticket hook is awaited
        /// before the confirmation hook.
        /// </summary>
        protected virtual async Task<PayOrderRequest> CreatePayOrderRequestModel(IPaymentProviderPayModel payModel)
        {
            #region Build the parameter object for the WebApi Call

            var payOrderRequest = new PayOrderRequest
                                  {
                                      CancelImmediately = payModel.CancelImmediately,
                                      PaymethodId = payModel.PayMethod.Ident,
                                      ExternalReferenceNumber = payModel.PayMethod.ExternalReferenceNumber,
                                      OnlineTicket = await CreateOnlineTicketRequest(payModel),
                                      OrderNumber = payModel.Order.OrderNumber,
                                      EndpointStatistic = CreateEndpointStatistic(payModel),
                                      SendInvoice = payModel.SendInvoice,
                                      SendOrderConfirmationMail = await HasToSendOrderConfirmation()
                                  };
            #endregion Build the parameter object for the WebApi Call

            return payOrderRequest;
        }

        // ReSharper disable once MethodTooLong
        private async Task<IPayResult> PayOrReserve(IPaymentProviderPayModel payRequest, bool isReservation)
        {
            // Without a pay method no request is built and no call is made; the caller gets null,
            // not an error result.
            if (payRequest.PayMethod == null)
            {
                return null;
            }
            try
            {
                var payOrderRequest = await CreatePayOrderRequestModel(payRequest);

                // isReservation picks CommonReserveOrder or CommonPayOrder; both get the same
                // request, auth and cancellation token.
                var singleOrderResultResponse = isReservation ? await _vasWebApi.CommonReserveOrder(payOrderRequest, payRequest.Auth, payRequest.Ct)
                                                              : await _vasWebApi.CommonPayOrder(payOrderRequest, payRequest.Auth, payRequest.Ct);

                if (singleOrderResultResponse.Success)
                {
                    // The result carries the order from the response and the same
                    // OnlineTicketRequest object that was sent.
                    return PaymentProviderResult.Create(singleOrderResultResponse.Content, payOrderRequest.OnlineTicket);
                }
                // negative answer but no payment error -> clarify more detailed

                if (singleOrderResultResponse.IsTimeoutError())
                {
                    // check if an time out error occured
                    return PaymentProviderResult.CreateError("", "TimeOut", null, singleOrderResultResponse.Exception, PayError.TimeOut);
                }

                // The exact type is compared, so an exception derived from HttpRequestException
                // does not count as connection loss; timeouts are checked first, so a timeout
                // stays TimeOut.
                if (singleOrderResultResponse.Exception?.GetType() == typeof(HttpRequestException))
                {
                    return PaymentProviderResult.CreateError("", "ConnectionLossError", null, singleOrderResultResponse.Exception, PayError.ConnectionLoss);
                }

                // check ticket added successfully error
                if (singleOrderResultResponse.Error?.Code == (int)ShopError.TicketsAddedButPayAfterBookNotPossible)
                {
                    // The numeric shop error code becomes the PSP error code, because CreateError
                    // keeps errorCode for PayGenericError.
                    return PaymentProviderResult.CreateError(singleOrderResultResponse.Error.Code.ToString(), singleOrderResultResponse.Error.Message, null, 
                                                             singleOrderResultResponse.Exception,
                                                             PayError.PayGenericError);
                }

                // check unknown error
                if (singleOrderResultResponse.Error?.Code == (int)ShopError.Unknown)
                {
                    // ShopError.Unknown arriving as an error code is treated as unknown, and the
                    // third-party code is carried along as the provider error code.
                    return PaymentProviderResult.CreateError("", "Unknown payment error " + singleOrderResultResponse.Error.Message, null,
                                                             singleOrderResultResponse.Exception, PayError.UnknownError, singleOrderResultResponse.Error.ThirdPartyErrorCode);
                }

                // check other errors (currently not used)
                if (singleOrderResultResponse.Error?.Code == (int)PayError.PaymentError)
                {
                    // Error.Code is compared with the numeric value of PayError.PaymentError; a
                    // match yields PaymentError with the third-party code as PSP code.
                    return PaymentProviderResult.CreateError("", "PaymentError" + singleOrderResultResponse.Error.Message, null,
                                                             singleOrderResultResponse.Exception, PayError.PaymentError, singleOrderResultResponse.Error.ThirdPartyErrorCode);
                }

                if (singleOrderResultResponse.Error != null)
                {
                    // Any other error code falls back to UnknownError with no third-party code,
                    // and the message is the fixed text shown, not the server's message.
                    return PaymentProviderResult.CreateError("", "ConnectionLossError", null, singleOrderResultResponse.Exception, PayError.UnknownError);
                }

                // this should never happen
                return PaymentProviderResult.CreateError("", "UnknownError", null, singleOrderResultResponse.Exception, null);
            }
            catch (Exception)
            {
                throw;
            }
        }

        ///<summary>
        /// Converts payment type to a list of VAS payment types
        ///</summary>
        /// <param name="methodType">payment type</param>
        public List<PaymethodType> ConvertTsPayMethodToVasPayMethod(PayMethodType methodType)
        {
            // Each supported type adds its VAS type and jumps with goto case to the shared return,
            // since C# allows no fall-through from a non-empty section. For example All yields
            // PayPalHostedSys, PayPal, PayGiro, PayCC and PayDirectDebit in that order.
            var returnTypes = new List<PaymethodType>();
            switch (methodType)
            {
                case PayMethodType.PayPal:
                    returnTypes.Add(PaymethodType.PayPalHostedSys);
                    goto case PayMethodType.PayResProvided;
                case PayMethodType.PayPalNewCard:
                    returnTypes.Add(PaymethodType.PayPal);
                    goto case PayMethodType.PayResProvided;
                case PayMethodType.PayGiro:
                    returnTypes.Add(PaymethodType.PayGiro);
                    goto case PayMethodType.PayResProvided;
                case PayMethodType.PayCC:
                    returnTypes.Add(PaymethodType.PayCC);
                    goto case PayMethodType.PayResProvided;
                case PayMethodType.PayDirectDebit:
                    returnTypes.Add(PaymethodType.PayDirectDebit);
                    goto case PayMethodType.PayResProvided;
                case PayMethodType.PayResClientAccount:
                    returnTypes.Add(PaymethodType.BreBoxCharge);
                    goto case PayMethodType.PayResProvided;
                case PayMethodType.ISEPayCCNewAccount:
                    returnTypes.Add(PaymethodType.ISEPayCC);
                    goto case PayMethodType.PayResProvided;
                case PayMethodType.PayWorldLinePos:
                    returnTypes.Add(PaymethodType.PayWorldLinePos);

                    goto case PayMethodType.PayResProvided;

                case PayMethodType.PayPrePaidCards:
                    returnTypes.Add(PaymethodType.PayPrePaidCard);
                    goto case PayMethodType.PayResProvided;
                case PayMethodType.PayTouCardCredit:
                    returnTypes.Add(PaymethodType.PayTouCardCredit);
                    goto case PayMethodType.PayResProvided;
                case PayMethodType.PaySafteyPayGiropaySofortueberweisung:
                    returnTypes.Add(PaymethodType.PaySafteyPayIDeal);
                    goto case PayMethodType.PayResProvided;

                case PayMethodType.AliPayGateway:
                    returnTypes.Add(PaymethodType.AliPayGateway);
                    goto case PayMethodType.PayResProvided;

                case PayMethodType.All:
                    returnTypes.Add(PaymethodType.PayPalHostedSys);
                    returnTypes.Add(PaymethodType.PayPal);
                    returnTypes.Add(PaymethodType.PayGiro);
                    returnTypes.Add(PaymethodType.PayCC);
                    returnTypes.Add(PaymethodType.PayDirectDebit);
                    goto case PayMethodType.PayResProvided;
                // Maps to BreBoxCharge, the same VAS type as PayResClientAccount.
                case PayMethodType.FcbKKPayment:
                    returnTypes.Add(PaymethodType.BreBoxCharge);
                    goto case PayMethodType.PayResProvided;
                case PayMethodType.GoogleWallet:
                    returnTypes.Add(PaymethodType.GoogleWallet);
                    goto case PayMethodType.PayResProvided;
                    
                // Any value without its own case throws; where default sits among the cases does
                // not change this.
                default:
                    throw new ArgumentOutOfRangeException();
                    
                // These types add nothing and return an empty list; every other branch also ends
                // here after adding.
                case PayMethodType.PayResProvided:
                case PayMethodType.PayResWithInternalFunds:
                case PayMethodType.PayResClient:
                
                case PayMethodType.HTTPCommunication:
                    
                case PayMethodType.AuthAmount:
                    
                   return returnTypes;
            }

        }
    }
}
