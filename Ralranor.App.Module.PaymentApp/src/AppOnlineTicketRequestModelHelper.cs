/*
 * Builds the online ticket request used for a payment and turns failed pay-method registration
 * calls into error results. CreateOnlineTicketRequest awaits the traveller data and then the
 * ticket control data. Each of those two helpers reads the current user from the user storage on
 * its own, then hands it to OnlineTicketRequestModelHelper along with the same web API and pay
 * model. Both registration error handlers check in the same order: timeout first, then connection
 * failure, then a generic unknown error. CreateEndpointStatistic prefers live device and app data
 * and falls back to statistics carried on the pay model.
 */
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.Payment.Models;
using Ralranor.App.Module.TicketingApp.Contracts.User;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Payment;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.WebApi;
using System.Net.Http;
using System.Threading.Tasks;
using HttpUrlTools = Ralranor.App.Module.Payment.HttpUrlTools;

namespace Ralranor.App.Module.PaymentApp
{
    public static class AppOnlineTicketRequestModelHelper
    {
        /// <summary>
        /// Creates a <see cref="OnlineTicketRequest" /> model based on the specified <see cref="IUserStorage" />, <see cref="IVasWebApi" />
        /// and <see cref="IPaymentProviderPayModel" />.
        /// </summary>
        /// <param name="userStorage">The user storage that contains the information about the current user.</param>
        /// <param name="webApi">The web api delegate to retrieve customer and payment method data.</param>
        /// <param name="payModel">The data object passed from another module.</param>
        /// <returns>A <see cref="OnlineTicketRequest" /> with ticket control, traveller data and other elements for the payment.</returns>
        public static async Task<OnlineTicketRequest>
            CreateOnlineTicketRequest(IUserStorage userStorage, IVasWebApi webApi, IPaymentProviderPayModel payModel)
        {
            // Traveller data is fully built before ticket control starts, so the user storage is
            // queried twice, once by each helper.
            TravellerDataModel travellerDataModel = await CreateTravellerData(userStorage, webApi, payModel);
            TicketControlModel ticketControlModel = await CreateTicketControlModel(userStorage, webApi, payModel);

            // DoNotCreateTicketOnPurchase is copied straight from the pay model; only the two
            // nested models go through the web API path.
            var request = new OnlineTicketRequest
            {
                TicketControl = ticketControlModel,
                TravellerData = travellerDataModel,
                DoNotCreateTicketOnPurchase = payModel.DoNotCreateTicketOnPurchase
            };

            return request;
        }

        public static async Task<TravellerDataModel> CreateTravellerData(IUserStorage userStorage, IVasWebApi webApi, IPaymentProviderPayModel payModel)
        {
            // A null storage is accepted and gives a null user, which is passed on unchanged, so
            // the delegate decides how a missing user is handled.
            var user = userStorage != null ? await userStorage.GetUserAsync() : null;
            TravellerDataModel travellerDataModel =
                await OnlineTicketRequestModelHelper.CreateTravellerData(user, webApi, payModel);
            return travellerDataModel;
        }

        public static async Task<TicketControlModel> CreateTicketControlModel(IUserStorage userStorage, IVasWebApi webApi, IPaymentProviderPayModel payModel)
        {
            // This has the same null handling as CreateTravellerData, and the user is fetched
            // again rather than shared with it.
            var user = userStorage != null ? await userStorage.GetUserAsync() : null;
            TicketControlModel ticketControlModel = await OnlineTicketRequestModelHelper.CreateTicketControlModel(user, webApi, payModel);

            return ticketControlModel;
        }

        /// <summary>
        /// Maps a failed start-registration response to an error result, taking the user-facing
        /// text from textConfg. The paymentProvider receiver is never read; it only lets this be
        /// called as an extension method.
        /// </summary>
        public static IRegisterPayMethodResult HandleStartRegistrationError(
            this IPaymentProvider paymentProvider,
            WebApiResponse<StartRegistrationResponse, VasWebApiError> startRegistrationResponse,
            PaymentProviderErrorTextConfiguration textConfg)
        {
            // Timeout is checked first, so a timed-out response reports PaymentTimeOut even if it
            // also carries an exception.
            if (HttpUrlTools.IsTimeoutError(startRegistrationResponse))
            {
                return RegisterPayMethodResult.CreateError(
                    RegisterPayMethodError.PaymentTimeOut,
                    null,
                    textConfg.TimeOutError,
                    startRegistrationResponse.Error?.Code);
            }

            // This is an exact runtime type comparison, so only an HttpRequestException itself
            // selects the connection-loss text. Derived exception types, other exceptions and a
            // null Exception all fall through to the unknown-error branch.
            if (startRegistrationResponse.Exception?.GetType() == typeof(HttpRequestException))
            {
                return RegisterPayMethodResult.CreateError(
                    RegisterPayMethodError.UnexpectedResult,
                    null,
                    textConfg.ConnectionLossError,
                    startRegistrationResponse.Error?.Code);
            }

            // Unlike the two branches above, this fallback passes no error code.
            return RegisterPayMethodResult.CreateError(
                RegisterPayMethodError.UnexpectedResult,
                null,
                textConfg.UnknownError);
        }

        /// <summary>
        /// Applies the same mapping as HandleStartRegistrationError to the complete-registration
        /// response, with the same branch order, error kinds and texts.
        /// </summary>
        public static IRegisterPayMethodResult HandleCompleteRegistrationError(
            this IPaymentProvider paymentProvider,
            WebApiResponse<CompleteRegistrationResponse, VasWebApiError> completeRegistrationResponse,
            PaymentProviderErrorTextConfiguration textConfg)
        {
            if (HttpUrlTools.IsTimeoutError(completeRegistrationResponse))
            {
                return RegisterPayMethodResult.CreateError(
                    RegisterPayMethodError.PaymentTimeOut,
                    null,
                    textConfg.TimeOutError,
                    completeRegistrationResponse.Error?.Code);
            }

            if (completeRegistrationResponse.Exception?.GetType() == typeof(HttpRequestException))
            {
                return RegisterPayMethodResult.CreateError(
                    RegisterPayMethodError.UnexpectedResult,
                    null,
                    textConfg.ConnectionLossError,
                    completeRegistrationResponse.Error?.Code);
            }

            return RegisterPayMethodResult.CreateError(
                RegisterPayMethodError.UnexpectedResult,
                null,
                textConfg.UnknownError);
        }

        /// <summary>
        /// Returns endpoint statistics built from the current device when both services are
        /// supplied, otherwise the ones already carried by the pay model.
        /// </summary>
        public static EndpointStatistic CreateEndpointStatistic(this IPaymentProvider paymentProvider,
                                                                IPaymentProviderPayModel payModel,
                                                                ISystemInfoHelper systemInfoHelper,
                                                                IPlatformService platformService)
        {
            // Both services are required; if either is null, no partial statistic is built and the
            // pay model's value is used instead.
            if (systemInfoHelper != null && platformService != null)
            {
                return new EndpointStatistic
                {
                    DeviceManufacturer = systemInfoHelper.GetDeviceManufacturer(),
                    DeviceName = systemInfoHelper.GetDeviceModel(),
                    Frontend = systemInfoHelper.GetAppName(),
                    FrontendOs = platformService.GetPlatform().ToString(),
                    FrontendOsVersion = systemInfoHelper.GetOperationSystemVersion(),
                    FrontendVersion = systemInfoHelper.GetAppVersion(),
                };
            }

            // This fallback dereferences payModel, so payModel must be non-null whenever either
            // service is missing.
            return payModel.WebApiEndpointStatistics;
        }
    }
}
