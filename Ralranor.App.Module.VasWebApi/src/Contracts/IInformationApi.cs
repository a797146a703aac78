/*
 * Declares the information calls of the web API: liveness and database checks, server time,
 * customer notifications, feature flags, the tariff point update date and the minimum version.
 * Each call returns a WebApiResponse that pairs a typed result with a VasWebApiError.
 */
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using Ralranor.App.Module.VasWebApi.WebApi;
using Ralranor.App.Module.VasWebApi.Models.Information;

namespace Ralranor.App.Module.VasWebApi.Contracts
{
    public interface IInformationApi
    {
        Task<WebApiResponse<NoContent, VasWebApiError>> IsAlive(CancellationToken ct = default(CancellationToken));

        Task<WebApiResponse<DatabaseAliveResult, VasWebApiError>> IsDatabaseAlive(CancellationToken ct = default(CancellationToken));

        Task<WebApiResponse<ServerTime, VasWebApiError>> Time(CancellationToken ct = default(CancellationToken));

        /// <summary>
        /// Returns the notifications as a raw string, with optional authentication.
        /// </summary>
        Task<WebApiResponse<string, VasWebApiError>> LoadCustomerNotificationsRaw(IAuthentication auth = null, CancellationToken ct = default(CancellationToken));

        /// <summary>
        /// Unlike the raw variant, this one takes neither authentication nor a cancellation token.
        /// </summary>
        Task<WebApiResponse<IEnumerable<CustomerNotification>, VasWebApiError>> LoadCustomerNotifications();

        Task<WebApiResponse<FeatureFlagsContainer, VasWebApiError>> FeatureFlags(CancellationToken ct = default(CancellationToken));

        Task<WebApiResponse<TariffPointsUpdateDateResult, VasWebApiError>> TariffPointsUpdateDate(CancellationToken ct = default(CancellationToken));

        Task<WebApiResponse<MinimumVersionResponseModel, VasWebApiError>> GetMinimumVersion(CancellationToken ct = default(CancellationToken));
    }
}
