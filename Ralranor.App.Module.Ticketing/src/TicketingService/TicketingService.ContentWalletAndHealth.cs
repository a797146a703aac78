/*
 * Wraps calls on the remote VasWebApi client and the content cache into the module's IResult
 * values, and builds fixed ordering and ticket-activation error results. Each remote method awaits
 * one VasWebApi call and maps a successful response's content into a ticketing model wrapped by
 * TicketingServiceResult.CreateSuccess. On failure it returns a specific or common error instead.
 * Failures that are not handled inline go to HandleError together with a factory for a
 * ServerConnectionError result. The synchronous Create...Error methods make no calls and only
 * package error codes.
 */
namespace Ralranor.App.Module.Ticketing.TicketingService
{
    using System;
    using System.Net;
    using System.Threading.Tasks;

    using Ralranor.App.Module.Ticketing.Contracts;
    using Ralranor.App.Module.Ticketing.Contracts.Common;
    using Ralranor.App.Module.Ticketing.Contracts.Orders;
    using Ralranor.App.Module.Ticketing.Contracts.Purchase;
    using Ralranor.App.Module.Ticketing.Contracts.Service;
    using Ralranor.App.Module.Ticketing.Contracts.Shop;
    using Ralranor.App.Module.Ticketing.Contracts.Wallet;
    using Ralranor.App.Module.Ticketing.TicketingService.Common;
    using Ralranor.App.Module.Ticketing.TicketingService.Models.Purchase;
    using Ralranor.App.Module.Ticketing.TicketingService.Strategy.Cache;
    using Ralranor.App.Module.Ticketing.TicketingService.Utilities;
    using Ralranor.App.Module.VasWebApi;
    using Ralranor.App.Module.VasWebApi.Models.Wallet;
    using Ralranor.App.Module.VasWebApi.WebApi;

    using IAuthentication = Ralranor.App.Module.Ticketing.Contracts.Common.IAuthentication;

    public partial class TicketingService : ITicketingService
    {
        #region Database Dependent
        /// <summary>
        /// Returns the static content together with its last-modified stamp. The call forwards
        /// staticUrlPath before dateTimeOffset, which is a different order from this method's own
        /// parameters.
        /// </summary>
        public async Task<IResult<IStaticContentInfo, CommonError>> GetStaticContent(string path, DateTimeOffset? dateTimeOffset, string staticUrlPath = null)
        {
            var response = await this.VasWebApi.GetStaticContent(path, staticUrlPath, dateTimeOffset);

            // Success is tested first, so the status checks below only ever see failed responses.
            if(response.Success)
            {
                IStaticContentInfo data = new Models.Common.StaticContentInfo()
                                   {
                                       Data = response.Content.Data,
                                       LastModified = response.Content.LastModified
                                   };

                return TicketingServiceResult<IStaticContentInfo, CommonError>.CreateSuccess(data);
            }

            // A 304 becomes CommonError.NotModified rather than a connection error, so callers can
            // tell an unchanged resource apart from a failure.
            if(response.HttpStatus == HttpStatusCode.NotModified)
                return TicketingServiceResult<IStaticContentInfo, CommonError>.CreateCommonError(CommonError.NotModified);

            // A 404 maps to CommonError.NotFound; any other failed status, for example 500, falls
            // through to HandleError.
            if (response.HttpStatus == HttpStatusCode.NotFound)
                return TicketingServiceResult<IStaticContentInfo, CommonError>.CreateCommonError(CommonError.NotFound);


            // Hands the failed response to HandleError with a factory for a ServerConnectionError
            // result and false as the last argument; every remote method below except
            // ResendActivationEmail ends with this same pattern.
            return HandleError<IStaticContentInfo, CommonError, StaticContentResponse>(
                response, 
                () => TicketingServiceResult<IStaticContentInfo, CommonError>.CreateCommonError(CommonError.ServerConnectionError), false);
        }
        #endregion

        /// <summary>
        /// Reads only through the content cache strategy; this method makes no VasWebApi call
        /// itself.
        /// </summary>
        public async Task<IResult<IContent, ContentError>> GetContent(ContentLanguageId languageId,
                                                                      string fileName, 
                                                                      string fileExtension, 
                                                                      string folderName, 
                                                                      string subPath = null)
        {
            var content = await this._contentCacheStrategy.GetContent(languageId, fileName, fileExtension, folderName, subPath);
            // A null from the cache is the only not-found signal and maps to
            // ContentError.NotFound; any non-null content is returned as it came.
            if(content == null)
                return TicketingServiceResult<IContent, ContentError>.CreateSpecificError(ContentError.NotFound);

            return TicketingServiceResult<IContent, ContentError>.CreateSuccess(content);
        }

        /// <summary>
        /// Three outcomes: a null or empty email gives InvalidEmailAddress without a remote call; a
        /// non-empty email whose request succeeds gives an empty success; a non-empty email whose
        /// request fails gives EmailSentOrSendingFailed. A whitespace string such as " " is not
        /// empty, so it is sent.
        /// </summary>
        public async Task<IResult<EmptyContent, ResendActivationEmailError>> ResendActivationEmail(string email)
        {
            if(!string.IsNullOrEmpty(email))
            {
                var response = await VasWebApi.ResendActivationEmail(email);
                if(response.Success)
                    return TicketingServiceResult<EmptyContent, ResendActivationEmailError>.CreateSuccess(new EmptyContent());
            }
            else
            {
                return TicketingServiceResult<EmptyContent, ResendActivationEmailError>.CreateSpecificError(ResendActivationEmailError.InvalidEmailAddress);
            }

            // Reached only when the email was non-empty and the remote response reported failure;
            // no status detail is passed on and HandleError is not used here.
            return TicketingServiceResult<EmptyContent, ResendActivationEmailError>.CreateSpecificError(ResendActivationEmailError.EmailSentOrSendingFailed);
        }

        /// <summary>
        /// The request must be non-null, since its fields are read directly. The auth parameter
        /// defaults to null and is converted to the web API's authentication type before the call.
        /// </summary>
        public async Task<IResult<CreateTransitPassAppleResponse, EmptyError>> CreateAppleTransitPass(CreateTransitPassRequest request, IAuthentication auth = null)
        {
            // Only OrderNumber, SaleIdent and EntitlementIdent are carried into
            // TransitPassRequestModel; the Google variant builds the same model the same way.
            var model = new TransitPassRequestModel {OrderNumber = request.OrderNumber, SaleIdent = request.SaleIdent, EntitlementIdent = request.EntitlementIdent};
            var response = await VasWebApi.CreateAppleTransitPass(model, TicketingServiceModelsToWebApiModelsConverter.ConvertAuthentication(auth));
            
            if(response.Success)
            {
                // The success result exposes just the AppleWalletPass taken from the response
                // content.
                var appleResponse = new CreateTransitPassAppleResponse
                                        {
                                            AppleWalletPass = response.Content.AppleWalletPass
                                        };

                return TicketingServiceResult<CreateTransitPassAppleResponse, EmptyError>.CreateSuccess(appleResponse);
            }

            return HandleError<CreateTransitPassAppleResponse, EmptyError, TransitPassAppleResponseModel>(
                response,
                () => TicketingServiceResult<CreateTransitPassAppleResponse, EmptyError>.CreateCommonError(CommonError.ServerConnectionError), false);
        }

        /// <summary>
        /// Mirrors CreateAppleTransitPass with the same request model; only the endpoint and the
        /// returned GoogleWalletLink differ.
        /// </summary>
        public async Task<IResult<CreateTransitPassGoogleResponse, EmptyError>> CreateGoogleTransitPass(CreateTransitPassRequest request, IAuthentication auth = null)
        {
            var model = new TransitPassRequestModel { OrderNumber = request.OrderNumber, SaleIdent = request.SaleIdent, EntitlementIdent = request.EntitlementIdent };
            var response = await VasWebApi.CreateGoogleTransitPass(model, TicketingServiceModelsToWebApiModelsConverter.ConvertAuthentication(auth));

            if (response.Success)
            {
                var googleResponse = new CreateTransitPassGoogleResponse
                {
                    GoogleWalletLink = response.Content.GoogleWalletLink
                };

                return TicketingServiceResult<CreateTransitPassGoogleResponse, EmptyError>.CreateSuccess(googleResponse);
            }

            return HandleError<CreateTransitPassGoogleResponse, EmptyError, TransitPassGoogleResponseModel>(
                response,
                () => TicketingServiceResult<CreateTransitPassGoogleResponse, EmptyError>.CreateCommonError(CommonError.ServerConnectionError), false);
        }

        /// <summary>
        /// Only the request's Email is sent in the model; apiKey and the converted auth are passed
        /// alongside it to VasWebApi.DeleteCustomerToken.
        /// </summary>
        public async Task<IResult<EmptyContent, EmptyError>> DeleteCustomerToken(IDeleteCustomerToken request, string apiKey, IAuthentication auth)
        {
            var model = new Ralranor.App.Module.VasWebApi.Models.Shop.DeleteCustomerTokenRequestModel
                            {
                                Email = request.Email
                            };

            var response = await VasWebApi.DeleteCustomerToken(model, apiKey, 
                TicketingServiceModelsToWebApiModelsConverter.ConvertAuthentication(auth));
            
            if (response.Success)
                return TicketingServiceResult<EmptyContent, EmptyError>.CreateSuccess(new EmptyContent());

            // NoContent is the web API's body type for this call, so success carries a new
            // EmptyContent rather than any response data.
            return HandleError<EmptyContent, EmptyError, NoContent>(
                response,
                () => TicketingServiceResult<EmptyContent, EmptyError>.CreateCommonError(CommonError.ServerConnectionError), false);
        }

        /// <summary>
        /// Liveness probe through VasWebApi.InformationApi; success carries no data.
        /// </summary>
        public async Task<IResult<EmptyContent, EmptyError>> IsAlive()
        {
            var response = await VasWebApi.InformationApi.IsAlive();

            if(response.Success)
                return TicketingServiceResult<EmptyContent, EmptyError>.CreateSuccess(new EmptyContent());
            
            return HandleError<EmptyContent, EmptyError, NoContent>(
                 response,
                 () => TicketingServiceResult<EmptyContent, EmptyError>.CreateCommonError(CommonError.ServerConnectionError), false);
        }

        /// <summary>
        /// On success, the Ok, AllWsTime and Errors values of the web API's DatabaseAliveResult are
        /// placed into a DatabaseAliveResponse.
        /// </summary>
        public async Task<IResult<DatabaseAliveResponse, EmptyError>> IsDatabaseAlive()
        {
            var response = await VasWebApi.InformationApi.IsDatabaseAlive();

            if (response.Success)
                return TicketingServiceResult<DatabaseAliveResponse, EmptyError>.CreateSuccess(new DatabaseAliveResponse
                                                                                                   {
                                                                                                       Ok = response.Content.Ok,
                                                                                                       AllWsTime = response.Content.AllWsTime,
                                                                                                       Errors = response.Content.Errors
                                                                                                   });

            return HandleError<DatabaseAliveResponse, EmptyError, Ralranor.App.Module.VasWebApi.Models.Information.DatabaseAliveResult>(
                response,
                () => TicketingServiceResult<DatabaseAliveResponse, EmptyError>.CreateCommonError(CommonError.ServerConnectionError), false);
        }

        /// <summary>
        /// maxErrors is forwarded unchanged to ServiceApi.HealthCheck.
        /// </summary>
        public async Task<IResult<string, EmptyError>> HealthCheck(int maxErrors)
        {
            var response = await VasWebApi.ServiceApi.HealthCheck(maxErrors);

            if (response.Success)
            {
                // Strips every double-quote character from the returned text, so a body of
                // "\"Healthy\"" reaches the caller as Healthy.
                var content = response.Content.Replace("\"", "");

                return TicketingServiceResult<string, EmptyError>.CreateSuccess(content);
            }
                

            return HandleError<string, EmptyError, string>(
                response,
                () => TicketingServiceResult<string, EmptyError>.CreateCommonError(CommonError.ServerConnectionError), false);
        }

        /// <summary>
        /// Builds a failure without any remote call; PaymentErrorMessage is the enum's name as
        /// text, i.e. "InvalidPaymentDetails".
        /// </summary>
        public IResult<IOrderWrapper, IOrderingError> CreateInvalidPaymentError()
        {
            var error = new OrderingError
                            {
                                Error = OrderErrors.InvalidPaymentDetails,
                                PaymentErrorMessage = OrderErrors.InvalidPaymentDetails.ToString()
                            };

            return TicketingServiceResult<IOrderWrapper, IOrderingError>.CreateSpecificError(error);
        }

        /// <summary>
        /// Unlike the payment error, PaymentErrorMessage stays unset and only the ShoppingCartEmpty
        /// code is filled in.
        /// </summary>
        public IResult<IOrderWrapper, IOrderingError> CreateShoppingCartEmptyError()
        {
            var error = new OrderingError
                            {
                                Error = OrderErrors.ShoppingCartEmpty
                            };

            return TicketingServiceResult<IOrderWrapper, IOrderingError>.CreateSpecificError(error);
        }

        /// <summary>
        /// The three activation-error factories differ only in the error code;
        /// successfulActivations is passed through unchanged into SuccesfulActivations.
        /// </summary>
        public IResult<IOrder, IActivateTicketSegmentErrorModel> CreateActivateTicketSegmentOrderIdError(string successfulActivations)
        {
            var error = new Models.Order.ActivateTicketSegmentErrorModel
                            {
                                Error = ActivateTicketSegmentError.InvalidOrderId,
                                SuccesfulActivations = successfulActivations
                            };

            return TicketingServiceResult<IOrder, IActivateTicketSegmentErrorModel>.CreateSpecificError(error);
        }

        public IResult<IOrder, IActivateTicketSegmentErrorModel> CreateActivateTicketSegmentSaleIdError(string successfulActivations)
        {
            var error = new Models.Order.ActivateTicketSegmentErrorModel
                            {
                                Error = ActivateTicketSegmentError.InvalidSaleId,
                                SuccesfulActivations = successfulActivations
                            };

            return TicketingServiceResult<IOrder, IActivateTicketSegmentErrorModel>.CreateSpecificError(error);
        }

        /// <summary>
        /// The TPId variant maps to ActivateTicketSegmentError.InvalidEntitlementCollectionId.
        /// </summary>
        public IResult<IOrder, IActivateTicketSegmentErrorModel> CreateActivateTicketSegmentTPIdError(string successfulActivations)
        {
            var error = new Models.Order.ActivateTicketSegmentErrorModel
                            {
                                Error = ActivateTicketSegmentError.InvalidEntitlementCollectionId,
                                SuccesfulActivations = successfulActivations
                            };

            return TicketingServiceResult<IOrder, IActivateTicketSegmentErrorModel>.CreateSpecificError(error);
        }
    }
}
