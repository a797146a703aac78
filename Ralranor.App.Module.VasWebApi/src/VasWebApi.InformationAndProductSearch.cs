/*
 * Wraps the remote service's Information and ProductSearch endpoints as typed async calls that
 * return WebApiResponse objects. Each method builds a URL from a relative path with
 * Instance.Environment.BuildApiUrl, sends it through Instance.WebApiAccess and hands the response
 * back unchanged, so callers must check it for success or a VasWebApiError themselves. Date-bound
 * searches pass a formatted trip date to BuildApiUrl as a second argument. Authenticated variants
 * run their request inside Instance.HandleSession, which supplies the token the lambda uses, while
 * anonymous variants call Get or Post without a token. Both nested classes reach configuration and
 * transport only through their Instance reference to the owning VasWebApi.
 */
using System.Collections.Generic;
using Ralranor.App.Core.Logging;
using System.Threading.Tasks;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models;
using System.Threading;
using Ralranor.App.Module.VasWebApi.WebApi;
using static Ralranor.App.Module.VasWebApi.WebApi.WebApiExtensions;
using Ralranor.App.Module.VasWebApi.Models.Information;
using IAuthentication = Ralranor.App.Module.VasWebApi.WebApi.IAuthentication;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;

namespace Ralranor.App.Module.VasWebApi
{
    public partial class VasWebApi : IVasWebApi
    {
        private partial class InformationImpl : IInformationApi
        {
            /// <summary>
            /// The success type is NoContent, so no payload is read; whether the call succeeds or
            /// fails is the result callers care about.
            /// </summary>
            public async Task<WebApiResponse<NoContent, VasWebApiError>> IsAlive(CancellationToken ct = default(CancellationToken))
            {
                var result =
                    await
                        Instance.WebApiAccess.Get<NoContent, VasWebApiError>(
                            Instance.Environment.BuildApiUrl("Information/IsAlive"), ct);

                return result;
            }

            /// <summary>
            /// Same pattern as IsAlive, but the success body is deserialized into
            /// DatabaseAliveResult, so the server reports on its database rather than only being
            /// reachable.
            /// </summary>
            public async Task<WebApiResponse<DatabaseAliveResult, VasWebApiError>> IsDatabaseAlive(CancellationToken ct = default(CancellationToken))
            {
                var result =
                    await
                        Instance.WebApiAccess.Get<DatabaseAliveResult, VasWebApiError>(
                            Instance.Environment.BuildApiUrl("Information/IsDatabaseAlive"), ct);

                return result;
            }

            /// <summary>
            /// The endpoint path is "Information/GetServerTime" even though the method is named
            /// Time; renaming either side would not keep them in step.
            /// </summary>
            public async Task<WebApiResponse<ServerTime, VasWebApiError>> Time(CancellationToken ct = default(CancellationToken))
            {
                var result =
                    await
                        Instance.WebApiAccess.Get<ServerTime, VasWebApiError>(
                            Instance.Environment.BuildApiUrl("Information/GetServerTime"), ct);

                return result;
            }

            /// <summary>
            /// Returns the notifications as an unparsed string and needs a session token, unlike
            /// LoadCustomerNotifications, which parses the list and sends no token. A null auth is
            /// passed straight on to HandleSession.
            /// </summary>
            public async Task<WebApiResponse<string, VasWebApiError>> LoadCustomerNotificationsRaw(IAuthentication auth = null, CancellationToken ct = default(CancellationToken))
            {
                var result = await Instance.HandleSession(token => Instance.WebApiAccess.GetWithToken<string, VasWebApiError>(Instance.Environment.BuildApiUrl("Information/LoadCustomerNotifications"), token, ct) , auth);
                return result;
            }

            /// <summary>
            /// Takes no cancellation token from the caller and gives each attempt its own 6 second
            /// limit instead. Only a thrown exception, including cancellation once the limit runs
            /// out, switches to the static JSON file. An error response that comes back without
            /// throwing is returned as it is. If the fallback request also throws, that exception
            /// reaches the caller.
            /// </summary>
            public async Task<WebApiResponse<IEnumerable<CustomerNotification>, VasWebApiError>> LoadCustomerNotifications()
            {
                // The source cancels its token 6000 milliseconds after it is created, which bounds
                // the first attempt.
                var cts = new CancellationTokenSource(6000);
                try
                {
                    var result =
                        await
                            Instance.WebApiAccess.Get<IEnumerable<CustomerNotification>, VasWebApiError>(
                                Instance.Environment.BuildApiUrl("Information/LoadCustomerNotifications"), cts.Token);
                    return result;
                }
                catch
                {
                    // A new source is needed because the first one may already be cancelled;
                    // reusing its token would stop the fallback request at once.
                    var fallbackCts = new CancellationTokenSource(6000);
                    // The fallback address comes from BuildStaticUrl rather than BuildApiUrl and
                    // is fetched without a session token. The body is deserialized into the same
                    // notification list type as the primary call.
                    var result =
                        await
                            Instance.WebApiAccess.Get<IEnumerable<CustomerNotification>, VasWebApiError>(
                                Instance.Environment.BuildStaticUrl(
                                    "CustomerNotifications/CustomerNotification.json"), fallbackCts.Token);
                    return result;
                }
            }

            /// <summary>
            /// Plain anonymous GET; the caller's token is the only way to stop it early.
            /// </summary>
            public async Task<WebApiResponse<TariffPointsUpdateDateResult, VasWebApiError>> TariffPointsUpdateDate(CancellationToken ct = default(CancellationToken))
            {
                var result =
                    await
                        Instance.WebApiAccess.Get<TariffPointsUpdateDateResult, VasWebApiError>(
                            Instance.Environment.BuildApiUrl("Information/TariffPointsUpdateDate"), ct);

                return result;
            }

            /// <summary>
            /// Like the other Information getters, it returns the response without checking it, so
            /// a failed call gives the caller an error result and no flags.
            /// </summary>
            public async Task<WebApiResponse<FeatureFlagsContainer, VasWebApiError>> FeatureFlags(CancellationToken ct = default(CancellationToken))
            {
                WebApiResponse<FeatureFlagsContainer, VasWebApiError> result =
                    await
                        Instance.WebApiAccess.Get<FeatureFlagsContainer, VasWebApiError>(
                            Instance.Environment.BuildApiUrl("Information/FeatureFlags"),
                            ct);

                return result;
            }

            /// <summary>
            /// Same anonymous GET pattern; comparing the returned minimum version with the running
            /// app is left to the caller.
            /// </summary>
            public async Task<WebApiResponse<MinimumVersionResponseModel, VasWebApiError>> GetMinimumVersion(CancellationToken ct = default(CancellationToken))
            {
                var result = await Instance.WebApiAccess.Get<MinimumVersionResponseModel, VasWebApiError>(
                            Instance.Environment.BuildApiUrl("Information/GetMinimumVersion"),
                            ct);

                return result;
            }
        }

        private partial class ProductSearchImpl : IProductSearchApi
        {
            /// <summary>
            /// Set once by the constructor; every search method reads Environment, WebApiAccess and
            /// HandleSession through it.
            /// </summary>
            private VasWebApi Instance { get; set; }

            public ProductSearchImpl(VasWebApi instance)
            {
                Instance = instance;
            }

            public async Task<WebApiResponse<IEnumerable<PricedProduct>, VasWebApiError>> FlatProductsAnonymous(
                System.DateTime tripDate,
                CancellationToken ct = default(CancellationToken))
            {
                // The parts are not zero-padded, so a date with month 3 and day 5 gives "...-3-5",
                // not "...-03-05". The time of day is dropped. The same formatting is repeated in
                // every date-bound method, so a format change must be made in each one.
                var formattedDate = $"{tripDate.Year}-{tripDate.Month}-{tripDate.Day}";
                var url = Instance.Environment.BuildApiUrl("ProductSearch/FlatProductsAnonymous", formattedDate);
                var result = await Instance.WebApiAccess.Get<IEnumerable<PricedProduct>, VasWebApiError>(url, ct);
                return result;
            }

            public async Task<WebApiResponse<IEnumerable<PricedProduct>, VasWebApiError>> FlatProducts(
                System.DateTime tripDate,
                CancellationToken ct = default(CancellationToken))
            {
                var formattedDate = $"{tripDate.Year}-{tripDate.Month}-{tripDate.Day}";
                var url = Instance.Environment.BuildApiUrl("ProductSearch/FlatProducts", formattedDate);
                // Task.Run with an async lambda unwraps the inner task, so the awaited value is
                // the same response Get produces. The only difference from FlatProductsAnonymous
                // is that the request starts on a thread-pool thread rather than on the caller's
                // context.
                var result = await Task.Run(() => Instance.WebApiAccess.Get<IEnumerable<PricedProduct>, VasWebApiError>(url, ct));
                return result;
            }

            public async Task<WebApiResponse<IEnumerable<PricedProduct>, VasWebApiError>> FlatProductsWithPV(
                System.DateTime tripDate,
                IEnumerable<string> pvs,
                CancellationToken ct = default(CancellationToken))
            {
                var formattedDate = $"{tripDate.Year}-{tripDate.Month}-{tripDate.Day}";
                var url = Instance.Environment.BuildApiUrl("ProductSearch/GetFlatProductsWithPV", formattedDate);

                // The tariff classification list goes in the POST body, while the trip date stays
                // in the URL.
                var request = new PvFilterRequestModel
                {
                    FsvTariffClassificationPvs = pvs
                };

                // This is the non-anonymous endpoint, yet the request goes through Post without a
                // session token, the same as the anonymous variant. Like FlatProducts, it starts
                // the request on the thread pool.
                var result =
                    await
                        Task.Run(
                            () =>
                                Instance.WebApiAccess.Post
                                    <IEnumerable<PricedProduct>, VasWebApiError>(url, request, ct: ct));
                return result;
            }

            public async Task<WebApiResponse<IEnumerable<PricedProduct>, VasWebApiError>> FlatProductsWithPVAnonymous(
                System.DateTime tripDate,
                IEnumerable<string> pvs,
                CancellationToken ct = default(CancellationToken))
            {
                var formattedDate = $"{tripDate.Year}-{tripDate.Month}-{tripDate.Day}";
                var url = Instance.Environment.BuildApiUrl("ProductSearch/GetFlatProductsWithPVAnonymous", formattedDate);

                var request = new PvFilterRequestModel
                {
                    FsvTariffClassificationPvs = pvs
                };

                // Same body and date handling as FlatProductsWithPV, but the call is awaited
                // directly and does not use Task.Run.
                var result = await Instance.WebApiAccess.Post<IEnumerable<PricedProduct>, VasWebApiError>(url, request, ct: ct);
                return result;
            }

            public async Task<WebApiResponse<IEnumerable<PricedProduct>, VasWebApiError>> FilteredProducts(
                System.DateTime tripDate,
                ProductFilter filter,
                IAuthentication auth = null,
                CancellationToken ct = default(CancellationToken))
            {
                // The date formatting and URL building sit inside the lambda, so they are redone
                // each time HandleSession runs it. PostWithToken receives null as its second
                // argument and the filter as the body.
                var result = await Instance.HandleSession(token =>
                {
                    var formattedDate = $"{tripDate.Year}-{tripDate.Month}-{tripDate.Day}";
                    var url = Instance.Environment.BuildApiUrl("ProductSearch/FilteredProducts", formattedDate);
                    return Instance.WebApiAccess.PostWithToken<IEnumerable<PricedProduct>, VasWebApiError>(url, null, filter, token, ct);
                }, auth);
                return result;
            }

            public async Task<WebApiResponse<IEnumerable<PriceProductResponseModel>, VasWebApiError>> FilteredProductsBundled(
                IEnumerable<ProductFilterRequestModel> filters,
                IAuthentication auth = null,
                CancellationToken ct = default(CancellationToken))
            {
                // No trip date goes into the URL; the whole filters collection is sent as one body
                // in a single request. The response element type is PriceProductResponseModel
                // rather than PricedProduct.
                var result = await Instance.HandleSession(token =>
                {
                    var url = Instance.Environment.BuildApiUrl("ProductSearch/FilteredProductsBundled");
                    return Instance.WebApiAccess.PostWithToken<IEnumerable<PriceProductResponseModel>, VasWebApiError>(url, null, filters, token, ct);
                }, auth);
                return result;
            }

            /// <summary>
            /// Anonymous counterpart of FilteredProducts; it skips HandleSession and posts the
            /// filter without a token.
            /// </summary>
            public async Task<WebApiResponse<IEnumerable<PricedProduct>, VasWebApiError>> FilteredProductsAnonymous(
                System.DateTime tripDate,
                ProductFilter filter,
                CancellationToken ct = default(CancellationToken))
            {
                var formattedDate = $"{tripDate.Year}-{tripDate.Month}-{tripDate.Day}";
                var url = Instance.Environment.BuildApiUrl("ProductSearch/FilteredProductsAnonymous", formattedDate);
                var result = await Instance.WebApiAccess.Post<IEnumerable<PricedProduct>, VasWebApiError>(url, filter, ct: ct);

                return result;
            }

            /// <summary>
            /// Anonymous counterpart of FilteredProductsBundled, with the same single request
            /// carrying every filter.
            /// </summary>
            public async Task<WebApiResponse<IEnumerable<PriceProductResponseModel>, VasWebApiError>> FilteredProductsBundledAnonymous(
                IEnumerable<ProductFilterRequestModel> filters,
                CancellationToken ct = default(CancellationToken))
            {
                var url = Instance.Environment.BuildApiUrl("ProductSearch/FilteredProductsBundledAnonymous");
                var result = await Instance.WebApiAccess.Post<IEnumerable<PriceProductResponseModel>, VasWebApiError>(url, filters, ct: ct);

                return result;
            }

            /// <summary>
            /// Same session flow and argument order as FilteredProducts, differing only in the
            /// endpoint path.
            /// </summary>
            public async Task<WebApiResponse<IEnumerable<PricedProduct>, VasWebApiError>> ProductsWithoutPrices(
                 System.DateTime tripDate,
                ProductFilter filter,
                IAuthentication auth = null,
                CancellationToken ct = default(CancellationToken))
            {
                var result = await Instance.HandleSession(token =>
                {
                    var formattedDate = $"{tripDate.Year}-{tripDate.Month}-{tripDate.Day}";
                    var url = Instance.Environment.BuildApiUrl("ProductSearch/ProductsWithoutPrices", formattedDate);
                    return Instance.WebApiAccess.PostWithToken<IEnumerable<PricedProduct>, VasWebApiError>(url, null, filter, token, ct);
                }, auth);
                return result;
            }

            /// <summary>
            /// Same as ProductsWithoutPrices without a session; the filter is the POST body.
            /// </summary>
            public async Task<WebApiResponse<IEnumerable<PricedProduct>, VasWebApiError>> ProductsWithoutPricesAnonymous(
                System.DateTime tripDate,
                ProductFilter filter,
                CancellationToken ct = default(CancellationToken))
            {
                var formattedDate = $"{tripDate.Year}-{tripDate.Month}-{tripDate.Day}";
                var url = Instance.Environment.BuildApiUrl("ProductSearch/ProductsWithoutPricesAnonymous", formattedDate);
                var result = await Instance.WebApiAccess.Post<IEnumerable<PricedProduct>, VasWebApiError>(url, filter, ct: ct);
                return result;
            }

            /// <summary>
            /// A category of 0, the default, leaves the query string off completely, so no category
            /// value is sent. Any other value, including a negative one, is appended.
            /// </summary>
            public async Task<WebApiResponse<IEnumerable<PricedProduct>, VasWebApiError>> RelationProducts(
                System.DateTime tripDate,
                Relation filter,
                int category = 0,
                IAuthentication auth = null,
                CancellationToken ct = default(CancellationToken))
            {
                var result = await Instance.HandleSession(token =>
                {
                    var formattedDate = $"{tripDate.Year}-{tripDate.Month}-{tripDate.Day}";
                    var url = Instance.Environment.BuildApiUrl("ProductSearch/RelationProducts", formattedDate);
                    if (category != 0)
                    {
                        // For example, category 2 gives ".../RelationProducts/<date>?category=2"
                        // if BuildApiUrl joins the date as a path segment. The "?" assumes the
                        // built URL has no query yet.
                        url += $"?category={category}";
                    }
                    return Instance.WebApiAccess.PostWithToken<IEnumerable<PricedProduct>, VasWebApiError>(url, null, filter, token, ct);
                }, auth);
                return result;
            }

            /// <summary>
            /// Combines the bundled body, a list of RelationRequestModel, with the same category
            /// rule as RelationProducts. There is no date segment, so the query string is added
            /// directly to the endpoint path.
            /// </summary>
            public async Task<WebApiResponse<IEnumerable<PriceProductResponseModel>, VasWebApiError>> RelationProductsBundled(
                IEnumerable<RelationRequestModel> relations,
                int category = 0,
                IAuthentication auth = null,
                CancellationToken ct = default(CancellationToken))
            {
                var result = await Instance.HandleSession(token =>
                {
                    var url = Instance.Environment.BuildApiUrl("ProductSearch/RelationProductsBundled");
                    if (category != 0)
                    {
                        url += $"?category={category}";
                    }
                    return Instance.WebApiAccess.PostWithToken<IEnumerable<PriceProductResponseModel>, VasWebApiError>(url, null, relations, token, ct);
                }, auth);
                return result;
            }

            /// <summary>
            /// Anonymous form of RelationProducts: same date formatting and category handling, but
            /// a direct Post without a token.
            /// </summary>
            public async Task<WebApiResponse<IEnumerable<PricedProduct>, VasWebApiError>> RelationProductsAnonymous(
                System.DateTime tripDate,
                Relation filter,
                int category = 0,
                CancellationToken ct = default(CancellationToken))
            {
                var formattedDate = $"{tripDate.Year}-{tripDate.Month}-{tripDate.Day}";
                var url = Instance.Environment.BuildApiUrl("ProductSearch/RelationProductsAnonymous", formattedDate);
                if (category != 0)
                {
                    url += $"?category={category}";
                }
                var result = await Instance.WebApiAccess.Post<IEnumerable<PricedProduct>, VasWebApiError>(url, filter, ct: ct);
                return result;
            }
        }
    }
}
