/*
 * Typed extension methods on IVasWebApi, one per server route, for travel enquiry and its
 * tariffication. Each method casts the interface to the concrete VasWebApi class to reach
 * WebApiAccess, builds the URL from api.Environment, posts the request model with null as the
 * third argument and the caller's token, and returns the awaited WebApiResponse holding either the
 * typed result or a VasWebApiError. Tariffication routes are built with BuildApiUrl, while plain
 * TravelEnquiry routes use BuildApiWithoutLanguageUrl. Because of the cast, any IVasWebApi that is
 * not the concrete VasWebApi class makes every method throw InvalidCastException. A null api gives
 * a NullReferenceException when WebApiAccess is read.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Ralranor.App.Common.Enquiry.Api.VasWebApi.Models;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.WebApi;
using Ralranor.TravelEnquiry.Api.Contracts.Api.Models;
using Ralranor.TravelEnquiry.Collections;
using Ralranor.TravelEnquiry.Models;
using Ralranor.TravelEnquiry.Response;

namespace Ralranor.App.Common.Enquiry.Api.VasWebApi
{
    public static class TravelEnquiryVasWebApiExtensions
    {

        /// <summary>
        /// Posts the given connections to VAS.WebApi
        /// and returns the products found for them.
        /// </summary>
        /// <returns>The products from connections anonymous.</returns>
        /// <param name="api">API.</param>
        /// <param name="reqParams">Req parameters.</param>
        /// <param name="ct">Ct.</param>
        public static async Task<WebApiResponse<MappedProductsFromConnections, VasWebApiError>> GetProductsFromConnectionsAnonymous(this IVasWebApi api, GetProductsFromConnectionsRequestModel reqParams, CancellationToken ct = default(CancellationToken))
        {
            // Returns one MappedProductsFromConnections for the whole list of connections in
            // reqParams, not one result per connection.
            return await ((global::Ralranor.App.Module.VasWebApi.VasWebApi)api).WebApiAccess.Post<MappedProductsFromConnections, VasWebApiError>(
                api.Environment.BuildApiUrl("TravelEnquiryTariffication/GetProductsFromConnectionsAnonymous"),
                reqParams,
                null,
                ct
            );
        }

        /// <summary>
        /// Returns each connection already paired with its PricedProduct list, so no second round
        /// trip is needed to price them.
        /// </summary>
        public static async Task<WebApiResponse<List<ConnectionsWithProductsResult>, VasWebApiError>> GetConnectionsWithProductsAnonymous(this IVasWebApi api, GetConnectionsRequest reqParams, CancellationToken ct = default(CancellationToken))
        {
            return await ((global::Ralranor.App.Module.VasWebApi.VasWebApi)api).WebApiAccess.Post<List<ConnectionsWithProductsResult>, VasWebApiError>(
                api.Environment.BuildApiUrl("TravelEnquiryTariffication/GetConnectionsWithProductsAnonymous"),
                reqParams,
                null,
                ct
            );
        }

        /// <summary>
        /// Creates Connections with request
        /// </summary>
        /// <returns>The connections with product requests.</returns>
        /// <param name="api">API.</param>
        /// <param name="reqParams">Req parameters.</param>
        /// <param name="ct">Ct.</param>
        public static async Task<WebApiResponse<List<ConnectionsWithProductRequestsResult>, VasWebApiError>> ConnectionsWithProductRequests(this IVasWebApi api, GetConnectionsRequest reqParams, CancellationToken ct = default(CancellationToken))
        {
            // Returns request models rather than prices; their type matches the parameter of
            // GetRelationalProducts, which turns them into priced products.
            return await ((global::Ralranor.App.Module.VasWebApi.VasWebApi)api).WebApiAccess.Post<List<ConnectionsWithProductRequestsResult>, VasWebApiError>(
                api.Environment.BuildApiUrl("TravelEnquiryTariffication/ConnectionsWithProductRequests"),
                reqParams,
                null,
                ct
            );
        }

        public static async Task<WebApiResponse<List<ConnectionsWithProductRequestsResult>, VasWebApiError>> PreviousConnectionsWithProductRequests(this IVasWebApi api, GetMoreConnectionsRequest requestModel, CancellationToken ct = default(CancellationToken))
        {
            // Takes the same GetMoreConnectionsRequest as GetPreviousConnections but posts to a
            // tariffication route and gets product requests back with each connection.
            return await ((global::Ralranor.App.Module.VasWebApi.VasWebApi)api).WebApiAccess.Post<List<ConnectionsWithProductRequestsResult>, VasWebApiError>(
                api.Environment.BuildApiUrl("TravelEnquiryTariffication/PreviousConnectionsWithProductRequests"),
                requestModel,
                null,
                ct
            );
        }

        public static async Task<WebApiResponse<List<ConnectionsWithProductRequestsResult>, VasWebApiError>> NextConnectionsWithProductRequests(this IVasWebApi api, GetMoreConnectionsRequest requestModel, CancellationToken ct = default(CancellationToken))
        {
            // Counterpart of PreviousConnectionsWithProductRequests for the following page, built
            // on the same URL helper and the same types.
            return await ((global::Ralranor.App.Module.VasWebApi.VasWebApi)api).WebApiAccess.Post<List<ConnectionsWithProductRequestsResult>, VasWebApiError>(
                api.Environment.BuildApiUrl("TravelEnquiryTariffication/NextConnectionsWithProductRequests"),
                requestModel,
                null,
                ct
            );
        }



        /// <summary>
        /// Gets the priced products for a relation
        /// </summary>
        /// <returns>The relational products.</returns>
        /// <param name="api">API.</param>
        /// <param name="requestModel">Request model.</param>
        /// <param name="ct">Ct.</param>
        public static async Task<WebApiResponse<List<PricedProduct>, VasWebApiError>> GetRelationalProducts(this IVasWebApi api, GetRelationalProductsRequestModel requestModel, CancellationToken ct = default(CancellationToken))
        {
            // The route segment is GetRelationProducts, which differs from the method name, so
            // keep the string as it is when renaming.
            return await ((global::Ralranor.App.Module.VasWebApi.VasWebApi)api).WebApiAccess.Post<List<PricedProduct>, VasWebApiError>(
                api.Environment.BuildApiUrl("TravelEnquiryTariffication/GetRelationProducts"),
                requestModel,
                null,
                ct
            );
        }

        public static async Task<WebApiResponse<EnquiryResponse<List<TypedLocation>>, VasWebApiError>> GetLocations(this IVasWebApi api, GetLocationRequest requestModel, CancellationToken ct = default(CancellationToken))
        {
            // The result has two layers: WebApiResponse for the transport outcome and
            // EnquiryResponse around the list of locations.
            return await ((global::Ralranor.App.Module.VasWebApi.VasWebApi)api).WebApiAccess.Post<EnquiryResponse<List<TypedLocation>>, VasWebApiError>(
                api.Environment.BuildApiWithoutLanguageUrl("TravelEnquiry/GetLocations"),
                requestModel,
                null,
                ct
            );
        }

        public static async Task<WebApiResponse<EnquiryResponse<List<StationEvent>>, VasWebApiError>> GetStationMonitor(this IVasWebApi api, GetStationMonitorRequest requestModel, CancellationToken ct = default(CancellationToken))
        {
            // Returns the station's events wrapped in an EnquiryResponse, built with the same
            // non-tariffication URL helper as GetLocations.
            return await ((global::Ralranor.App.Module.VasWebApi.VasWebApi)api).WebApiAccess.Post<EnquiryResponse<List<StationEvent>>, VasWebApiError>(
                api.Environment.BuildApiWithoutLanguageUrl("TravelEnquiry/GetStationMonitor"),
                requestModel,
                null,
                ct
            );
        }

        public static async Task<WebApiResponse<EnquiryResponse<PagingCollection<Connection>>, VasWebApiError>> GetPreviousConnections(this IVasWebApi api, GetMoreConnectionsRequest requestModel, CancellationToken ct = default(CancellationToken))
        {
            // Paging through results: the request is a GetMoreConnectionsRequest, unlike
            // GetConnections, which takes the initial GetConnectionsRequest.
            return await ((global::Ralranor.App.Module.VasWebApi.VasWebApi)api).WebApiAccess.Post<EnquiryResponse<PagingCollection<Connection>>, VasWebApiError>(
                api.Environment.BuildApiWithoutLanguageUrl("TravelEnquiry/GetPreviousConnections"),
                requestModel,
                null,
                ct
            );
        }

        public static async Task<WebApiResponse<EnquiryResponse<PagingCollection<Connection>>, VasWebApiError>> GetNextConnections(this IVasWebApi api, GetMoreConnectionsRequest requestModel, CancellationToken ct = default(CancellationToken))
        {
            // Same types as GetPreviousConnections; only the route differs.
            return await ((global::Ralranor.App.Module.VasWebApi.VasWebApi)api).WebApiAccess.Post<EnquiryResponse<PagingCollection<Connection>>, VasWebApiError>(
                api.Environment.BuildApiWithoutLanguageUrl("TravelEnquiry/GetNextConnections"),
                requestModel,
                null,
                ct
            );
        }

        public static async Task<WebApiResponse<EnquiryResponse<PagingCollection<Connection>>, VasWebApiError>> GetConnections(this IVasWebApi api, GetConnectionsRequest requestModel, CancellationToken ct = default(CancellationToken))
        {
            // Starts a search from a GetConnectionsRequest; the PagingCollection it returns is the
            // page that the previous and next calls move away from.
            return await ((global::Ralranor.App.Module.VasWebApi.VasWebApi)api).WebApiAccess.Post<EnquiryResponse<PagingCollection<Connection>>, VasWebApiError>(
                api.Environment.BuildApiWithoutLanguageUrl("TravelEnquiry/GetConnections"),
                requestModel,
                null,
                ct
            );
        }

        public static async Task<WebApiResponse<EnquiryResponse<TypedLocation>, VasWebApiError>> VerifyOrCompleteLocation(this IVasWebApi api, GetLocationRequest requestModel, CancellationToken ct = default(CancellationToken))
        {
            // Uses the same GetLocationRequest as GetLocations but comes back with a single
            // TypedLocation instead of a list.
            return await ((global::Ralranor.App.Module.VasWebApi.VasWebApi)api).WebApiAccess.Post<EnquiryResponse<TypedLocation>, VasWebApiError>(
                api.Environment.BuildApiWithoutLanguageUrl("TravelEnquiry/VerifyOrCompleteLocation"),
                requestModel,
                null,
                ct
            );
        }
    }
}
