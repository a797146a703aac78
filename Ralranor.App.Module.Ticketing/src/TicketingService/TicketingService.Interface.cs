/*
 * Adds payment, tariff point search, SEPA registration and ticket download acknowledgement members
 * to TicketingService. Each member either hands the work to a strategy (_payMethodsStrategy or
 * _tariffPointsStrategy) or calls VasWebApi directly. The outcome is wrapped in a
 * TicketingServiceResult that holds a success, a common error or a member-specific error. Members
 * that reach the network first ask _connectivityChecker, and most also ask
 * VasWebApi.CheckAuthentication, so they return a common error before any request is made. A
 * failed web response goes to HandleError together with a factory for the fallback result.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Orders;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Module.Ticketing.Contracts.Tariff;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.TicketingService.Common;
using Ralranor.App.Module.Ticketing.TicketingService.Utilities;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Models.Account;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.Ticketing.Contracts.Acknowledge;
using Ralranor.App.Module.VasWebApi.WebApi;
using IAuthentication = Ralranor.App.Module.Ticketing.Contracts.Common.IAuthentication;
using ILocation = Ralranor.App.Module.Ticketing.Contracts.Tariff.ILocation;
using IPayMethod = Ralranor.App.Module.Ticketing.Contracts.Payment.IPayMethod;

namespace Ralranor.App.Module.Ticketing.TicketingService
{
    /// <summary>
    /// Further ITicketingService members: they hand on to the strategies and the web API the same
    /// way the other members do.
    /// </summary>
    public partial class TicketingService
    {
        /// <summary>
        /// Asks the payment strategy which type and mode pairs can be used to pay and maps each
        /// pair to a PayMethodDefinition. ToList returns a finished list rather than a deferred
        /// query.
        /// </summary>
        public async Task<IEnumerable<PayMethodDefinition>> GetAvailablePayMethodTypesAndModesForPayment()
        {
            var mappings = await _payMethodsStrategy.GetAvailablePayMethodTypesAndModesForPayment();
            return mappings.Select(m => new PayMethodDefinition { Type = m.PayMethodType, Mode = m.PayMethodMode }).ToList();
        }

        /// <summary>
        /// Uses the same mapping as the payment list, but for the pairs that a new pay method can
        /// be created with.
        /// </summary>
        public async Task<IEnumerable<PayMethodDefinition>> GetAvailablePayMethodTypesAndModesForCreation()
        {
            var mappings = await _payMethodsStrategy.GetAvailablePayMethodTypesAndModesForCreation();
            return mappings.Select(m => new PayMethodDefinition { Type = m.PayMethodType, Mode = m.PayMethodMode }).ToList();
        }

        public async Task<IResult<IPayMethod, ICreatePayMethodError>> CreatePayMethod(IPayMethodCreationParameters creationParameters, IAuthentication auth = null)
        {
            // Connectivity is checked before authentication, so a caller who is both offline and
            // signed out gets NoInternetConnection.
            if (await _connectivityChecker.CheckConnectionAsync() == ConnectivityError.NoConnection)
            {
                return TicketingServiceResult<IPayMethod, ICreatePayMethodError>.CreateCommonError(CommonError.NoInternetConnection);
            }

            if (!VasWebApi.CheckAuthentication(auth.ConvertAuthentication()))
            {
                return TicketingServiceResult<IPayMethod, ICreatePayMethodError>.CreateCommonError(CommonError.NotAuthenticated);
            }

            // The strategy returns three parts. A common error takes precedence, then a non-null
            // creation error. Only when both are absent is the pay method returned as a success.
            var (payMethod, createError, commonError) = await _payMethodsStrategy.CreatePayMethod(creationParameters, auth);
            if (commonError != CommonError.None)
            {
                return TicketingServiceResult<IPayMethod, ICreatePayMethodError>.CreateCommonError(commonError);
            }

            return createError != null
                ? TicketingServiceResult<IPayMethod, ICreatePayMethodError>.CreateSpecificError(createError)
                : TicketingServiceResult<IPayMethod, ICreatePayMethodError>.CreateSuccess(payMethod);
        }

        /// <summary>
        /// Runs a text search through the tariff point strategy with an optional constraint point;
        /// the strategy's success flag decides the result.
        /// </summary>
        public async Task<IResult<IEnumerable<ITariffPoint>, EmptyError>> FindTariffPoints(string searchTerm, ITariffPoint constraint = null, bool isTicketingApi = false, bool includeTariffZones = false, bool filterWithNonNumberZoneDescription = false, IEnumerable<string> filterIncludeTariffZones = null)
        {
            var (points, success) = await _tariffPointsStrategy.FindTariffPoints(searchTerm, constraint, isTicketingApi, filterWithNonNumberZoneDescription);
            return TariffPointsResult(points, success);
        }

        /// <summary>
        /// Looks tariff points up by their identifiers through the same strategy.
        /// </summary>
        public async Task<IResult<IEnumerable<ITariffPoint>, EmptyError>> FindTariffPoints(IEnumerable<string> idents)
        {
            var (points, success) = await _tariffPointsStrategy.FindTariffPoints(idents);
            return TariffPointsResult(points, success);
        }

        /// <summary>
        /// Looks tariff points up by location, with an optional constraint point.
        /// </summary>
        public async Task<IResult<IEnumerable<ITariffPoint>, EmptyError>> FindTariffPoints(ILocation location, ITariffPoint constraint = null, bool isTicketingApi = false)
        {
            var (points, success) = await _tariffPointsStrategy.FindTariffPoints(location, constraint);
            return TariffPointsResult(points, success);
        }

        /// <summary>
        /// Turns the strategy's pair into a result: the points when success is true, otherwise the
        /// common error Unknown.
        /// </summary>
        private static IResult<IEnumerable<ITariffPoint>, EmptyError> TariffPointsResult(IEnumerable<ITariffPoint> points, bool success)
        {
            return success
                ? TicketingServiceResult<IEnumerable<ITariffPoint>, EmptyError>.CreateSuccess(points)
                : TicketingServiceResult<IEnumerable<ITariffPoint>, EmptyError>.CreateCommonError(CommonError.Unknown);
        }

        public async Task<IResult<LogPaySepaStartRegistrationResponse, ICreatePayMethodError>> StartSepaPayMethodRegistration(LogPaySepaStartRegistrationRequest sepaParams, IAuthentication auth = null)
        {
            if (await _connectivityChecker.CheckConnectionAsync() == ConnectivityError.NoConnection)
            {
                return TicketingServiceResult<LogPaySepaStartRegistrationResponse, ICreatePayMethodError>.CreateCommonError(CommonError.NoInternetConnection);
            }

            if (!VasWebApi.CheckAuthentication(auth.ConvertAuthentication()))
            {
                return TicketingServiceResult<LogPaySepaStartRegistrationResponse, ICreatePayMethodError>.CreateCommonError(CommonError.NotAuthenticated);
            }

            // The payment strategy builds the web API's registration model from the caller's
            // parameters, and the converted authentication goes with the request.
            var response = await VasWebApi.LogPayStartPayMethodRegistration(_payMethodsStrategy.GetSepaStartRegistrationModel(sepaParams), auth.ConvertAuthentication()).ConfigureAwait(false);
            if (response.Success)
            {
                // Only the initial registration URL and the customer id are copied from the web
                // content into the service's own response type.
                return TicketingServiceResult<LogPaySepaStartRegistrationResponse, ICreatePayMethodError>.CreateSuccess(
                    new LogPaySepaStartRegistrationResponse
                    {
                        InitialRegistrationUrl = response.Content.InitialRegistrationUrl,
                        LogpayCustomerId = response.Content.LogpayCustomerId
                    });
            }

            // Any failed response goes to HandleError, with the common error Unknown as the
            // fallback result.
            return HandleError<LogPaySepaStartRegistrationResponse, ICreatePayMethodError, Ralranor.App.Module.VasWebApi.Models.LogPay.LogPayStartRegistrationResponse>(response,
                () => TicketingServiceResult<LogPaySepaStartRegistrationResponse, ICreatePayMethodError>.CreateCommonError(CommonError.Unknown), true);
        }

        /// <summary>
        /// Only connectivity is checked here. The converted authentication is sent with the request
        /// without a local CheckAuthentication call.
        /// </summary>
        public async Task<IResult<EmptyContent, AcknowledgeTicketError>> AcknowledgeTicketsDownload(AcknowledgeTicketDownloadList acknowledgeTicketDownloadList, IAuthentication auth = null)
        {
            if (await _connectivityChecker.CheckConnectionAsync() == ConnectivityError.NoConnection)
            {
                return TicketingServiceResult<EmptyContent, AcknowledgeTicketError>.CreateCommonError(CommonError.NoInternetConnection);
            }

            // Each ticket names its entitlement (the external ticket id) and its sale (the receipt reference).
            var request = new AcknowledgeTicketDownloadListRequest
            {
                TicketList = acknowledgeTicketDownloadList.TicketList.Select(t => new AcknowledgeDownloadRequestModel { ExternalTicketId = t.EntitlementId, ReceiptReferenceNumber = t.SaleId }).ToList()
            };
            var response = await VasWebApi.AcknowledgeTicketDownloadList(request, auth.ConvertAuthentication()).ConfigureAwait(false);
            if (response.Success)
            {
                return TicketingServiceResult<EmptyContent, AcknowledgeTicketError>.CreateSuccess(new EmptyContent());
            }

            // The fallback here is the specific error UnknownError, not a common error.
            return HandleError<EmptyContent, AcknowledgeTicketError, NoContent>(response,
                () => TicketingServiceResult<EmptyContent, AcknowledgeTicketError>.CreateSpecificError(AcknowledgeTicketError.UnknownError), true);
        }
    }
}
