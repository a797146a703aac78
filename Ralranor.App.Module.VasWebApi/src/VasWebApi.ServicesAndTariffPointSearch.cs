/*
 * Client-side calls to the remote service and product-search endpoints, each returning the
 * server's answer or error as a WebApiResponse paired with VasWebApiError. ServiceImpl and
 * ProductSearchImpl hold no request state of their own; every method builds a URL from the outer
 * VasWebApi's Environment, packs arguments into query parameters, path segments or a body object,
 * and hands them to a WebApiExtensions helper over the shared WebApiAccess. Methods differ mainly
 * in credentials: an explicit API key, none, or the session token retried through RetryLogin.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.VasWebApi.Auth;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Information;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Service;
using Ralranor.App.Module.VasWebApi.Models.Statistics;
using Ralranor.App.Module.VasWebApi.WebApi;

namespace Ralranor.App.Module.VasWebApi
{
	public partial class VasWebApi : IVasWebApi
	{
		#region Services

		partial class ServiceImpl : IServiceApi
		{
			/// <summary>
			/// Back-reference to the owning VasWebApi, supplying the WebApiAccess transport and the
			/// Environment used to build every URL in this class.
			/// </summary>
			private VasWebApi Instance { get; set; }

			public ServiceImpl(VasWebApi instance)
			{
				Instance = instance;
			}

			public async Task<WebApiResponse<IEnumerable<Order>, VasWebApiError>> GetOrders(string customerEmail,
				DateTime? from,
				DateTime? to,
				string apiKey,
				CancellationToken ct = default)
			{
				// Date parts are not zero-padded, so a single-digit month or day is sent as one
				// digit.
				const string format = "{0}-{1}-{2}";
				// With a null date, each nullable part formats as an empty string, so the
				// parameter becomes "--" rather than being omitted.
				var fromDateStr = string.Format(format, from?.Year, from?.Month, from?.Day);
				var toDateStr = string.Format(format, to?.Year, to?.Month, to?.Day);

				// The upper bound goes to the server under the name "until", not "to".
				var url = Instance.Environment.BuildApiWithoutLanguageUrl(@"Service/GetOrders");

				var response =
					await WebApiExtensions.GetWithApiKeyAndParameter<IEnumerable<Order>, VasWebApiError>(Instance
						.WebApiAccess,
						url,
						apiKey,
						new NameValueCollection
						{
							{"customerEmail", customerEmail},
							{"from", fromDateStr},
							{"until", toDateStr}
						},
						ct);
				return response;
			}

			/// <summary>
			/// Gets DRANOVEX web systems statistics.
			/// </summary>
			/// <param name="start">Start time.</param>
			/// <param name="end">End time.</param>
			/// <param name="showAffectedOrders">(Optional) Indicates if orders affected by each potential error state 
			/// should be included in the result. Note that this option is currently enabled for every error state. Default is <code>false</code>.</param>
			/// <param name="ct">(Optional) A <see cref="CancellationToken"/> used to allow this method to be cancelled.</param>
			/// <returns>
			/// A Task that allows this method to complete and contains the statistical result in a
			/// <see cref="WebApiResponse{PurchaseStatisticsResponse, VasWebApiError}"/>.
			/// </returns>
			public async Task<WebApiResponse<PurchaseStatisticsResponse, VasWebApiError>> PurchaseStatistics(
				DateTime? start = null, DateTime? end = null, bool showAffectedOrders = false,
				IAuthentication auth = null, CancellationToken ct = default)
			{
				// These fallbacks are never sent: the query values below depend on start.HasValue
				// and end.HasValue, so a missing bound is sent as an empty string.
				var startTime = start ?? DateTime.Now;
				// Formatting below converts each supplied value to UTC and writes it with
				// milliseconds and a literal Z suffix.
				var endTime = end ?? DateTime.Now;
				// Perform api call and return the result
				var result =
					await WebApiExtensions.GetWithoutAuthentication<PurchaseStatisticsResponse, VasWebApiError>(
							Instance.WebApiAccess,
							Instance.Environment.BuildApiWithoutLanguageUrl(@"Service/PurchaseStatistics"),
							new NameValueCollection
							{
								{
									"start",
									start.HasValue
										? startTime.ToUniversalTime()
											.ToString(@"yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fff'Z'")
										: ""
								},
								{
									"end",
									end.HasValue
										? endTime.ToUniversalTime()
											.ToString(@"yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fff'Z'")
										: ""
								},
								{
									"showAffectedOrders", showAffectedOrders.ToString()
								}
							},
							ct: ct);

				return result;
			}

			public async Task<WebApiResponse<Stream, VasWebApiError>>
				WebServicePerformanceGraph(int hourCount = 18,
					bool dots = true,
					bool median = false,
					bool arithmetic = false,
					string filter = null,
					IAuthentication auth = null,
					CancellationToken ct = default)

			{
				// The boolean flags are sent through bool.ToString, which gives "True" or "False",
				// and a null filter is sent as an empty string.
				var result =
					await WebApiExtensions.GetWithoutAuthentication<Stream, VasWebApiError>(
						Instance.WebApiAccess,
						Instance.Environment.BuildApiWithoutLanguageUrl(@"Service/WebServicePerformanceGraph"),
						new NameValueCollection
						{
							{
								"hourCount", hourCount.ToString()
							},
							{
								"dots", dots.ToString()
							},
							{
								"median", median.ToString()
							},
							{
								"arithmetic", arithmetic.ToString()
							},
							{
								"filter", filter?.ToString() ?? ""
							}
						},
						ct: ct);
				return result;
			}

			/// <summary>
			/// 	Checks if the JobRunner and ExposedService services are running as they should.
			/// </summary>
			/// <param name="maxErrors">Potential errors that has to occur during the last 15 minutes to
			/// have web system in an error state.</param>
			/// <param name="ct">
			/// (Optional) A <see cref="CancellationToken" /> used to allow this method to be cancelled.
			/// </param>
			/// <returns>
			/// A Task that allows this method to complete and contains the health status as a <see cref="string" />.
			/// </returns>
			public async Task<WebApiResponse<string, VasWebApiError>> HealthCheck(int maxErrors,
				CancellationToken ct = default)
			{
				// Uses the parameter-only GET helper, so no API key or token is attached.
				var result =
					await WebApiExtensions.GetWithParameter<string, VasWebApiError>(
						Instance.WebApiAccess,
						Instance.Environment.BuildApiWithoutLanguageUrl(@"Service/HealthCheck"),
						new NameValueCollection
						{
							{
								"maxErrors", maxErrors.ToString()
							}
						},
						ct: ct);
				return result;
			}

			public async Task<WebApiResponse<NoContent, VasWebApiError>> SendInvoice(string customerEmail,
				long orderNumber,
				string apiKey,
				CancellationToken ct = default)
			{
				// SendRefundInvoice builds the same request model; the two methods differ only in
				// endpoint.
				var request = new ServiceSendInvoiceRequestModel()
				{
					CustomerEmail = customerEmail,
					OrderNumber = orderNumber,
				};

				// POST with the API key, the model as JSON body and a null third argument;
				// NoContent means success carries no payload.
				var response = await WebApiExtensions.PostWithRalranorApiKey<NoContent, VasWebApiError>(Instance.WebApiAccess,
					Instance.Environment.BuildApiWithoutLanguageUrl(@"Service/SendInvoice"),
					null,
					apiKey,
					request,
					ct);
				return response;
			}

			public async Task<WebApiResponse<NoContent, VasWebApiError>> SendRefundInvoice(string customerEmail,
				long orderNumber,
				string apiKey,
				CancellationToken ct = default)
			{
				// Same body shape as SendInvoice, with the customer email and order number
				// identifying the order.
				var request = new ServiceSendInvoiceRequestModel()
				{
					CustomerEmail = customerEmail,
					OrderNumber = orderNumber,
				};

				// Only the endpoint path differs from SendInvoice.
				var response =
					await WebApiExtensions.PostWithRalranorApiKey<NoContent, VasWebApiError>(Instance.WebApiAccess,
						Instance.Environment.BuildApiWithoutLanguageUrl(@"Service/SendRefundInvoice"),
						null,
						apiKey,
						request,
						ct);
				return response;
			}


			public async Task<WebApiResponse<IEnumerable<CustomerNotification>, VasWebApiError>>
				AddCustomerNotifications(IEnumerable<CustomerNotification> customerNotifications, string apiKey,
					CancellationToken ct = default)
			{
				// The notifications are wrapped in a request object instead of being posted as a
				// bare collection.
				var request = new AddCustomerNotificationRequest()
				{
					NewCustomerNotifications = customerNotifications,
				};

				// The response is typed as the same collection of notifications, as returned by
				// the server.
				var response = await WebApiExtensions.PostWithRalranorApiKey<IEnumerable<CustomerNotification>,
						VasWebApiError>(
					Instance.WebApiAccess,
					Instance.Environment.BuildApiWithoutLanguageUrl(@"Service/AddCustomerNotifications"),
					null,
					apiKey,
					request,
					ct);

				return response;
			}

			public async Task<WebApiResponse<string, VasWebApiError>>
				CreateEmptyCustomerNotificationsFile(string apiKey,
					CancellationToken ct = default)
			{
				// PUT with no body; the API key alone identifies the caller, and the server's
				// answer is read as a string.
				var response = await WebApiExtensions.PutWithRalranorApiKey<string, VasWebApiError>(Instance.WebApiAccess,
					Instance.Environment.BuildApiWithoutLanguageUrl(@"Service/CreateEmptyCustomerNotificationsFile"),
					null,
					apiKey,
					null,
					ct);
				return response;
			}

			public async Task<WebApiResponse<NoContent, VasWebApiError>> RemoveCustomerNotification(
				string apiKey, string guid, CancellationToken ct = default)
			{
				// Removal goes out as a GET carrying the API key and the notification's guid as
				// the only query parameter.
				var response = await WebApiExtensions.GetWithApiKeyAndParameter<NoContent, VasWebApiError>(
						Instance.WebApiAccess,
						Instance.Environment.BuildApiWithoutLanguageUrl(@"Service/RemoveCustomerNotification"),
						apiKey,
						new NameValueCollection {{"guid", guid}},
						ct);
				return response;
			}
		}

		#endregion

		#region ProductSearch

		partial class ProductSearchImpl : IProductSearchApi
		{
			/// <summary>
			/// Get additional zonal points and points within normal tariff maps.
			/// </summary>
			public async Task<WebApiResponse<IEnumerable<TariffPoint>, VasWebApiError>>
				TariffPoints(DateTime tripDate, TariffPointSearch tariffPointSearch, CancellationToken ct = default)
			{
				// The trip date becomes a path segment of year, month and day without zero
				// padding.
				var date = $"{tripDate.Year}-{tripDate.Month}-{tripDate.Day}";
				// The POST is wrapped in Task.Run with the same token, so a cancelled token can
				// stop the call before the delegate starts as well as during it.
				var result = await Task.Run(async () =>
				{
					// The search object is posted as the body and no extra query parameters are
					// passed.
					var response = await WebApiExtensions.Post<IEnumerable<TariffPoint>, VasWebApiError>(
							Instance.WebApiAccess,
							Instance.Environment.BuildApiUrl(@"ProductSearch/TariffPoints", date),
							tariffPointSearch,
							null,
							ct);
					return response;
				}, ct);
				return result;
			}

			/// <summary>
			/// Get all tariff points incl. zonal points within normal tariff maps.
			/// </summary>
			public async Task<WebApiResponse<IEnumerable<TariffPoint>, VasWebApiError>>
				GetAllZoneTariffPoints(DateTime tripDate, CancellationToken ct = default)
			{
				// Same unpadded date segment as TariffPoints.
				var date = $"{tripDate.Year}-{tripDate.Month}-{tripDate.Day}";
				// A plain GET with no query parameters; the date in the path is the only input.
				var result =
					await WebApiExtensions.GetWithoutAuthentication<IEnumerable<TariffPoint>, VasWebApiError>(
							Instance.WebApiAccess,
							Instance.Environment.BuildApiUrl(@"ProductSearch/GetAllZoneTariffPoints", date),
							null,
							ct);
				return result;
			}

			public async Task<WebApiResponse<IEnumerable<PriceProductResponseModel>, VasWebApiError>>
				RelationProductsBundledAnonymous(
					IEnumerable<RelationRequestModel> relations,
					int category = 0,
					CancellationToken ct = default)
			{
				// Category 0 means no category filter, so the query string is left off.
				var url = Instance.Environment.BuildApiUrl(@"ProductSearch/RelationProductsBundledAnonymous");
				if (category != 0)
				{
					// Appended by string concatenation as the only query string on the built URL.
					url += $"?category={category}";
				}

				// The relations are posted as the body with no authentication.
				var result =
					await WebApiExtensions.Post<IEnumerable<PriceProductResponseModel>, VasWebApiError>(
							Instance.WebApiAccess,
							url,
							relations,
							null,
							ct);

				return result;
			}

			public async Task<WebApiResponse<IEnumerable<PricedProduct>, VasWebApiError>> PvFilterProductsBundledWithManufacturerWithPriceWithFilter(
				string productType,
				int preselectedRegion,
				string filterName,
				IEnumerable<TariffPoint> tariffPoints,
				PvFilterRequestModel request,
				CancellationToken ct = default)
			{
				// Product type, region and filter name are placed as successive path segments
				// after the endpoint.
				var url = Instance.Environment.BuildApiUrl(@"ProductSearch/PvFilterProductsBundledWithManufacturerWithPriceWithFilter", $"{productType}", $"{preselectedRegion}", $"{filterName}");
				// The call is passed as a delegate so RetryLogin can invoke it; because the
				// Authentication object is created inside the lambda, each invocation reads the
				// session token current at that moment, and a missing session or login gives a
				// null token.
				var result = await Instance.RetryLogin(() =>
						WebApiExtensions.PostWithToken<IEnumerable<PricedProduct>, VasWebApiError>(Instance.WebApiAccess,
							url, null,
							authentication: new Authentication() { Token = Instance.Session?.LoginData?.Token},
							ct: ct,
								contentObject: request));
				// Whatever RetryLogin finally returns is handed back to the caller unchanged.
				return result;
			}
		}

		#endregion
	}
}
