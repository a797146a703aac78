/*
 * Declares the service calls of the web API: order lookup, purchase statistics, a performance
 * graph returned as a Stream, a health check, invoice sending, customer deletion and customer
 * notification handling. Most calls authenticate with a plain apiKey string. Only
 * PurchaseStatistics and WebServicePerformanceGraph take an IAuthentication, and HealthCheck takes
 * neither.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.IO;
using Ralranor.App.Module.VasWebApi.WebApi;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Information;
using Ralranor.App.Module.VasWebApi.Models.Statistics;

namespace Ralranor.App.Module.VasWebApi.Contracts
{
    public interface IServiceApi
    {
        /// <summary>
        /// from and to are nullable but have no default here, unlike PurchaseStatistics, where both
        /// bounds default to null.
        /// </summary>
        Task<WebApiResponse<IEnumerable<Order>, VasWebApiError>> GetOrders(string customerEmail, DateTime? from, DateTime? to, string apiKey, CancellationToken ct = default(CancellationToken));

        Task<WebApiResponse<PurchaseStatisticsResponse, VasWebApiError>> PurchaseStatistics(DateTime? start = null, DateTime? end = null, bool showAffectedOrders = false, IAuthentication auth = null, CancellationToken ct = default(CancellationToken));

        /// <summary>
        /// The result is a Stream rather than a typed model, so the caller reads the graph data
        /// from it.
        /// </summary>
        Task<WebApiResponse<Stream, VasWebApiError>> WebServicePerformanceGraph(int hourCount = 18, bool dots = true, bool median = false, bool arithmetic = false, string filter = null, IAuthentication auth = null, CancellationToken ct = default(CancellationToken));

        Task<WebApiResponse<string, VasWebApiError>> HealthCheck(int maxErrors, CancellationToken ct = default(CancellationToken));

        Task<WebApiResponse<NoContent, VasWebApiError>> SendInvoice(string customerEmail, long orderNumber, string apiKey, CancellationToken ct = default(CancellationToken));

        Task<WebApiResponse<NoContent, VasWebApiError>> SendRefundInvoice(string customerEmail, long orderNumber, string apiKey, CancellationToken ct = default(CancellationToken));

        Task<WebApiResponse<IEnumerable<CustomerNotification>, VasWebApiError>> AddCustomerNotifications(IEnumerable<CustomerNotification> customerNotifications, string apiKey, CancellationToken ct = default(CancellationToken));

        /// <summary>
        /// Needs only the apiKey and returns a string result.
        /// </summary>
        Task<WebApiResponse<string, VasWebApiError>> CreateEmptyCustomerNotificationsFile(string apiKey, CancellationToken ct = default(CancellationToken));

        Task<WebApiResponse<NoContent, VasWebApiError>> DeleteCustomer(string customerEmail, string apiKey, CancellationToken ct = default(CancellationToken));

        /// <summary>
        /// Parameter order differs here: apiKey comes before guid, while the other apiKey calls put
        /// it after their data.
        /// </summary>
        Task<WebApiResponse<NoContent, VasWebApiError>> RemoveCustomerNotification(string apiKey, string guid, CancellationToken ct = default(CancellationToken));
    }
}
