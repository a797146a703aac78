/*
 * Handles pay-method registration, order payment completion, pay-method retrieval and the
 * Braintree client token by delegating to the web API, the generic payment provider, the order
 * strategy and the pay-methods cache strategy. Most public methods run the same gates in order:
 * check connectivity, convert the caller's authentication into the web API form and verify it,
 * then call a backend and turn its model or failure into a TicketingServiceResult.
 * ConfirmReservation skips these gates, GetBrainTreeClientToken checks only connectivity and
 * GetPayMethods checks only authentication. CompleteOrderShoppingCart and GetPayMethods both
 * refresh the shared pay-methods cache through UpdateCache.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.GenericPaymentProvider;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.GenericPayment;
using Ralranor.App.Module.Ticketing.Contracts.Orders;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Module.Ticketing.Contracts.Products;
using Ralranor.App.Module.Ticketing.Contracts.Purchase;
using Ralranor.App.Module.Ticketing.TicketingService.Common;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Purchase;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.Cache;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.Orders;
using Ralranor.App.Module.Ticketing.TicketingService.Utilities;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Shop;
using Ralranor.App.Module.VasWebApi.Models.LogPay;
using Ralranor.App.Core.Contracts;
using OrderStates = Ralranor.App.Module.VasWebApi.Models.Shop.OrderStates;
namespace Ralranor.App.Module.Ticketing.TicketingService
{
    public partial class TicketingService : ITicketingService
    {
        /// <summary>
        /// Completes a LogPay registration with the pay method fixed to SEPA; only the customer id
        /// comes from the request.
        /// </summary>
        public virtual async Task<IResult<IPayMethod, ICreatePayMethodError>> CompleteSepaPayMethodRegistration(CompleteSepaPayMethodRegistrationRequest request, IAuthentication auth = null)
        {
            // Only NoConnectionAvailable stops here; any other connectivity state lets the method
            // go on to the authentication check and the remote call.
            var connectionState = await _connectivityChecker.CheckConnectionAsync();
            if (connectionState == ConnectivityError.NoConnectionAvailable)
            {
                return TicketingServiceResult<IPayMethod, ICreatePayMethodError>
                    .CreateCommonError(CommonError.NoConnectionAvailable);
            }

            // The check runs on the converted value, so a call that leaves auth at its default
            // null still goes through the converter before the web API decides.
            var webApiAuth = TicketingServiceModelsToWebApiModelsConverter.ConvertAuthentication(auth);
            if (!VasWebApi.CheckAuthentication(webApiAuth))
            {
                return TicketingServiceResult<IPayMethod, ICreatePayMethodError>
                    .CreateCommonError(CommonError.AccessDenied);
            }
            var logpayRequest = new LogPayCompletePayMethodRegistrationRequest
            {
                LogpayCustomerId = request.LogpayCustomerId,
                SelectedPayMethod = LogPayPayMethods.Sepa,
            };
            var registrationResponse = await VasWebApi
                .LogPayCompletePayMethodRegistration(logpayRequest, webApiAuth);
            if (!registrationResponse.Success)
            {
                // Every unsuccessful response maps to the same unknown-error result; no message or
                // code from the response is passed on.
                return TicketingServiceResult<IPayMethod, ICreatePayMethodError>.CreateSpecificError(
                    new CreatePayMethodError()
                    {
                        Message = "UnknownError",
                        Error = CreatePayMethodErrors.CreatePayMethodErrorUnknownError
                    });
            }
            // The response content is converted only after Success is confirmed, so it is never
            // read from a failed response.
            var registration = WebApiModelsToTicketingServiceModelsConverter.ConvertPayMethod(registrationResponse.Content);
            return TicketingServiceResult<IPayMethod, ICreatePayMethodError>
                .CreateSuccess(registration);
        }

        /// <summary>
        /// Gates run in a fixed order: connection, authentication, provider present, parameters
        /// present; a null parameter therefore yields ParameterMissing only after the earlier
        /// checks have passed.
        /// </summary>
        public async Task<IResult<StartRegisterResult, StartRegistrationError>> StartPayMethodRegistration(
            StartRegistrationParameter creationParameters,
            IAuthentication auth = null)
        {
            var connectionState = await _connectivityChecker.CheckConnectionAsync();
            if (connectionState == ConnectivityError.NoConnectionAvailable)
            {
                return TicketingServiceResult<StartRegisterResult, StartRegistrationError>
                    .CreateCommonError(CommonError.NoConnectionAvailable);
            }

            var webApiAuth = TicketingServiceModelsToWebApiModelsConverter.ConvertAuthentication(auth);
            if (!VasWebApi.CheckAuthentication(webApiAuth))
            {
                return TicketingServiceResult<StartRegisterResult, StartRegistrationError>
                    .CreateCommonError(CommonError.AccessDenied);
            }

            // A missing provider is reported here as a StartRegistrationError, whereas
            // CompletePayMethodRegistration reports the same situation as a common error.
            if (_genericPaymentProvider == null)
            {
                return TicketingServiceResult<StartRegisterResult, StartRegistrationError>
                    .CreateSpecificError(StartRegistrationError.GenericPaymentProviderNotInitialized);
            }

            if (creationParameters != null)
            {
                // The parameters go to the provider unchanged, together with the converted
                // authentication.
                var webapiResult =
                    await _genericPaymentProvider.StartRegisterPayMethod(creationParameters, webApiAuth);

                if (webapiResult.Success)
                {
                    var result = WebApiModelsToTicketingServiceModelsConverter.ConvertStartRegistration(webapiResult.Content);

                    return TicketingServiceResult<StartRegisterResult, StartRegistrationError>.CreateSuccess(result);
                }

                // Any unsuccessful provider result becomes ParameterInvalid, whatever caused the
                // failure.
                return TicketingServiceResult<StartRegisterResult, StartRegistrationError>
                    .CreateSpecificError(StartRegistrationError.ParameterInvalid);
            }


            return TicketingServiceResult<StartRegisterResult, StartRegistrationError>
                .CreateSpecificError(StartRegistrationError.ParameterMissing);
        }


        /// <summary>
        /// Like StartPayMethodRegistration, this method checks _genericPaymentProvider for null
        /// before calling it.
        /// </summary>
        public async Task<IResult<CompleteRegistrationResult, ICompletePayMethodError>> CompletePayMethodRegistration(
            CompleteRegistrationParameter creationParameters, IAuthentication auth = null)
        {
            // Uses the same connection and authentication gates, in the same order, as
            // StartPayMethodRegistration.
            var connectionState = await _connectivityChecker.CheckConnectionAsync();
            if (connectionState == ConnectivityError.NoConnectionAvailable)
            {
                return TicketingServiceResult<CompleteRegistrationResult, ICompletePayMethodError>
                    .CreateCommonError(CommonError.NoConnectionAvailable);
            }

            var webApiAuth = TicketingServiceModelsToWebApiModelsConverter.ConvertAuthentication(auth);
            if (!VasWebApi.CheckAuthentication(webApiAuth))
            {
                return TicketingServiceResult<CompleteRegistrationResult, ICompletePayMethodError>
                    .CreateCommonError(CommonError.AccessDenied);
            }


            // Unlike the start path, a missing provider is reported as the common error
            // GenericPaymentProviderInvalidStatus.
            if (_genericPaymentProvider == null)
            {
                return TicketingServiceResult<CompleteRegistrationResult, ICompletePayMethodError>
                    .CreateCommonError(CommonError.GenericPaymentProviderInvalidStatus);
            }

            if (creationParameters != null)
            {
                var webapiResult = await _genericPaymentProvider.CompletePayMethodRegistration(creationParameters, webApiAuth);

                if (webapiResult.Success)
                {
                    var result = WebApiModelsToTicketingServiceModelsConverter.ConvertCompleteRegistration(webapiResult.Content);
                    return TicketingServiceResult<CompleteRegistrationResult, ICompletePayMethodError>.CreateSuccess(result);
                }

                // When the provider supplies an error object, its message and third-party code are
                // copied and nulls become empty strings; for example, Message "declined" with a
                // null code gives PaymentErrorMessage "declined" and PspErrorCode "".
                if (webapiResult.Error != null)
                {
                    return TicketingServiceResult<CompleteRegistrationResult, ICompletePayMethodError>
                        .CreateSpecificError(new CompletePayMethodError()
                        {
                            PaymentErrorMessage = webapiResult.Error.Message ?? "",
                            PspErrorCode = webapiResult.Error.ThirdPartyErrorCode ?? "",
                            Error = CompleteRegistrationError.CompleteRegistrationDataInvalid
                        });
                }

                // A failure without an error object has no details to pass on and becomes
                // InternalServerError.
                return TicketingServiceResult<CompleteRegistrationResult, ICompletePayMethodError>
                    .CreateCommonError(CommonError.InternalServerError);
            }

            // Null parameters also yield InternalServerError here, not a parameter-specific error
            // as in the start path.
            return TicketingServiceResult<CompleteRegistrationResult, ICompletePayMethodError>
                .CreateCommonError(CommonError.InternalServerError);
        }

        /// <summary>
        /// Forwards straight to the order strategy, passing this service along, with no
        /// connectivity or authentication check of its own.
        /// </summary>
        public async Task<bool> ConfirmReservation(IConfirmReservationRequest request)
        {

            return await _orderStrategy.ConfirmReservation(this, request);

        }

        /// <summary>
        /// Pays an existing order: finds the chosen pay method in the refreshed cache, loads the
        /// order in the Created state and runs the order strategy with CompletePayorder set.
        /// </summary>
        public async Task<IResult<IOrderWrapper, IOrderingError>> CompleteOrderShoppingCart(
            CompletePayOrderTicketingRequest request,
            EndpointStatistics endpointStatistic = null, IAuthentication auth = null, string billingAddressId = null,
            bool DoNotCreateTicketOnPurchase = false)
        {
            var connectionState = await _connectivityChecker.CheckConnectionAsync();
            if (connectionState == ConnectivityError.NoConnectionAvailable)
            {
                return TicketingServiceResult<IOrderWrapper, IOrderingError>
                    .CreateCommonError(CommonError.NoConnectionAvailable);
            }

            var webApiAuth = TicketingServiceModelsToWebApiModelsConverter.ConvertAuthentication(auth);
            if (!VasWebApi.CheckAuthentication(webApiAuth))
            {
                return TicketingServiceResult<IOrderWrapper, IOrderingError>
                    .CreateCommonError(CommonError.AccessDenied);
            }


            // Get all pay methods for the user
            // Find the user defined pay method to complete the order successfully

            var cacheResult = await _payMethodsCacheStrategy.UpdateCache(this, webApiAuth);
            // The pay methods are matched by request.PaymentId; when no id matches, userPayMethod
            // is null and that value is what gets converted and passed on.
            var userPayMethod = cacheResult.Item1.FirstOrDefault(p => p.Id == request.PaymentId);
            // The converter's result is cast to the concrete web API type the request expects; a
            // different runtime type would throw InvalidCastException.
            var webApiPayMethod = (VasWebApiPayMethod)TicketingServiceModelsToWebApiModelsConverter.ConvertPayMethod(userPayMethod);


            // Only an order in the Created state is looked up, and any failed lookup is reported
            // as OrderErrorOrderNotFound.
            var placeOrderResult = await VasWebApi.GetOrder(request.OrderNumber, OrderStates.Created, webApiAuth);

            if (!placeOrderResult.Success)
            {
                var orderingError = new OrderingError()
                {
                    Error = Contracts.Purchase.OrderErrors.OrderErrorOrderNotFound
                };

                return TicketingServiceResult<IOrderWrapper, IOrderingError>
                    .CreateSpecificError(orderingError);
            }

            // PayId and Cres come from the request, while ReferenceData, Logger and
            // AdditionalPaymentData are deliberately left null.
            var result = await _orderStrategy.ProcessPayOrder(this, new ProcessPayOrderRequest()
            {
                WebApiPayMethod = webApiPayMethod,
                PlaceOrder = placeOrderResult.Content,
                Auth = webApiAuth,
                ReferenceData = null,
                DoNotCreateTicketOnPurchase = DoNotCreateTicketOnPurchase,
                Logger = null,
                PayMethod = userPayMethod,
                CompletePayorder = true,
                PayId = request.PayId,
                AdditionalPaymentData = null,
                Cres = request.Cres
            });

            // The result is read in a set order: a common error wins first, then a specific error,
            // and only then is the order returned.
            if (result.CommonError != CommonError.Success)
            {
                return TicketingServiceResult<IOrderWrapper, IOrderingError>.CreateCommonError(result.CommonError);
            }

            // OrderErrorUnknown counts as "no specific error" here, so a result carrying it falls
            // through to success.
            if (result.SpecificError.Error != OrderErrors.OrderErrorUnknown)
            {
                return TicketingServiceResult<IOrderWrapper, IOrderingError>.CreateSpecificError(result.SpecificError);
            }

            return TicketingServiceResult<IOrderWrapper, IOrderingError>.CreateSuccess(result.Order);
        }

        /// <summary>
        /// The token call takes no authentication, so only connectivity is checked before it.
        /// </summary>
        public async Task<IResult<string, EmptyError>> GetBrainTreeClientToken(IAuthentication auth = null)
        {
            var connectionState = await _connectivityChecker.CheckConnectionAsync();
            if (connectionState == ConnectivityError.NoConnectionAvailable)
            {
                return TicketingServiceResult<string, EmptyError>
                    .CreateCommonError(CommonError.NoConnectionAvailable);
            }

            var brainTreeResult = await VasWebApi.BrainTreeClientToken();
            if (brainTreeResult.Success)
            {
                return TicketingServiceResult<string, EmptyError>.CreateSuccess(brainTreeResult.Content.ClientToken);
            }
            else
            {
                var emptyError = new EmptyError();
                // On failure the string "Unknown error" is returned as content alongside
                // CommonError.Success and an empty error, so the common error alone does not show
                // the failure.
                return TicketingServiceResult<string, EmptyError>.CreateErrorWithContent("Unknown error", CommonError.Success, emptyError);
            }
        }

        /// <summary>
        /// With auth null the cached pay methods are read without a refresh; with auth given the
        /// cache is refreshed through UpdateCache.
        /// </summary>
        public virtual async Task<IResult<ICollection<IPayMethod>, RetrievalError>> GetPayMethods(IAuthentication auth = null)
        {
            var webApiAuth = TicketingServiceModelsToWebApiModelsConverter.ConvertAuthentication(auth);
            if (!VasWebApi.CheckAuthentication(webApiAuth))
            {
                return TicketingServiceResult<ICollection<IPayMethod>, RetrievalError>
                    .CreateCommonError(CommonError.AccessDenied);
            }

            if (auth == null)
            {
                var cacheResult = await _payMethodsCacheStrategy.GetCache(this);
                // Success returns the cached list, Warning returns the list tagged
                // VasRestApiAuthInvalid, and any other retrieval error returns only that error
                // without content.
                if (cacheResult.Item2 == RetrievalError.Success)
                {
                    return TicketingServiceResult<ICollection<IPayMethod>, RetrievalError>
                        .CreateSuccess(cacheResult.Item1);
                }

                else if (cacheResult.Item2 == RetrievalError.Warning)
                {
                    return TicketingServiceResult<ICollection<IPayMethod>, RetrievalError>
                        .CreateErrorWithContent(cacheResult.Item1, CommonError.VasRestApiAuthInvalid, RetrievalError.Warning);
                }

                return TicketingServiceResult<ICollection<IPayMethod>, RetrievalError>
                    .CreateSpecificError(cacheResult.Item2);
            }

            // Converted from the same auth as webApiAuth, so both hold the same authentication.
            var requestAuth = TicketingServiceModelsToWebApiModelsConverter.ConvertAuthentication(auth);

            var payMethods =
                await _payMethodsCacheStrategy.UpdateCache(this, requestAuth);

            if (payMethods.Item2 == CommonError.Success)
            {
                return TicketingServiceResult<ICollection<IPayMethod>, RetrievalError>
                    .CreateSuccess(payMethods.Item1);
            }

            // For each listed common error the list that came back is still returned as content,
            // together with that error and RetrievalError.Success.
            switch (payMethods.Item2)
            {
                case CommonError.NoConnectionAvailable:
                case CommonError.FailedOperation:
                case CommonError.InvalidData:
                case CommonError.AccessDenied:
                case CommonError.LogPayExceptionOccured:
                case CommonError.GenericPaymentProviderInvalidStatus:
                case CommonError.VasRestApiAuthInvalid:
                    return TicketingServiceResult<ICollection<IPayMethod>, RetrievalError>
                        .CreateErrorWithContent(payMethods.Item1, payMethods.Item2, RetrievalError.Success);

            }

            // Any common error not listed above is replaced by Success; for example,
            // InternalServerError from the cache refresh reaches the caller as Success with
            // whatever list was returned.
            return TicketingServiceResult<ICollection<IPayMethod>, RetrievalError>
                .CreateErrorWithContent(payMethods.Item1, CommonError.Success, RetrievalError.Success);

        }
    }
}
