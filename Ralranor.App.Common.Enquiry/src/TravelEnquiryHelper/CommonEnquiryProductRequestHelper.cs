/*
 * Builds connection models whose products are fetched on demand through the VAS web API.
 * GetAllRequests merges equal product requests across connections and remembers which connection
 * identifiers each one serves. GetConnectionModels gives every connection a loader that runs the
 * fetches of its own requests in parallel and flattens the results. It also gives each connection
 * a check that reports whether the loaded products form any presentation groups. LoadProducts is
 * then called on every model once all of them are built.
 */
using Ralranor.App.Common.Enquiry.Api.VasWebApi;
using Ralranor.App.Common.Enquiry.Api.VasWebApi.Models;
using Ralranor.App.Common.Enquiry.Configs;
using Ralranor.App.Common.Enquiry.Contracts;
using Ralranor.App.Common.Enquiry.EqualityComparer;
using Ralranor.App.Common.Enquiry.Models;
using Ralranor.App.Common.Services;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Ralranor.App.Common.Enquiry.TravelEnquiryHelper
{
	public class CommonEnquiryProductRequestHelper
	{
		private readonly ICoreApp _coreApp;
		private readonly IVasWebApi _webApi;
		private readonly ITimeService _timeService;
		private readonly ICommonProductService _productService;
		private readonly ITicketingServiceApp _ticketingService;
		private readonly ICommonEnquiryInitializationConfig _enquiryConfig;

		public CommonEnquiryProductRequestHelper(ICoreApp coreApp)
		{
			_coreApp = coreApp;
			_timeService = coreApp.GetService<ITimeService>();
			_webApi = coreApp.GetService<IVasWebApi>();
			_enquiryConfig = coreApp.GetService<ICommonEnquiryInitializationConfig>();
			_productService = coreApp.GetService<ICommonProductService>();
			_ticketingService = coreApp.GetService<ITicketingServiceApp>();
		}

		public IEnumerable<ConnectionModel> GetConnectionModels(IEnumerable<ConnectionsWithProductRequestsResult> result)
		{
			var connectionModels = new List<ConnectionModel>();
			var connectionModelConfig = _enquiryConfig.GetConnectionModelConfig();

			if (result is not null)
			{
				var allProductRequests = GetAllRequests(result);

				// Each tuple holds the connection identifiers a request serves, a factory that
				// starts its fetch, and its waypoints and waypoint type; no fetch starts until a
				// factory is invoked.
				var allTasks = allProductRequests
					.Select(request => new Tuple<IEnumerable<string>, Func<Task<IEnumerable<PricedProduct>>>, IEnumerable<Waypoint>, WaypointTypes>(request.Item2, () => GetProducts(request.Item1), request.Item1.Waypoints, request.Item1.WaypointType));

				foreach (var connectionWitProductRequests in result)
				{
					// Picks the factories of every request whose identifier list contains this
					// connection. A request shared by two connections appears in both lists, so
					// each connection's loader starts its own call for it.
					var tasksCurrentConnection = allTasks.Where(tuple => tuple.Item1.Contains(connectionWitProductRequests.Connection.ConnectionIdentifier))
								   .Select(tuple => tuple.Item2)
								   ?? new List<Func<Task<IEnumerable<PricedProduct>>>>();

					connectionModels.Add(
									new ConnectionModel(
										_coreApp,
										connectionModelConfig,
										_timeService.CurrentServerTime,
										connectionWitProductRequests.Connection,
										null,
										() => GetProductsFromMultipleTasks(tasksCurrentConnection),
										connectionModel => HasProductGroups(connectionModel)));
				}
			}

			connectionModels.ForEach(connectionModel => connectionModel.LoadProducts());
			return connectionModels;
		}

		private bool HasProductGroups(ConnectionModel connectionModel)
		{
			var productPresentationGroups = _productService.CreateProductPresentationGroups(connectionModel.Products, false, false, connectionModel.ScheduledDepartureTime);
			return productPresentationGroups.Any();
		}

		private IEnumerable<(GetRelationalProductsRequestModel, IEnumerable<string>)> GetAllRequests(IEnumerable<ConnectionsWithProductRequestsResult> models)
		{
			// The email is used only when a user is present on the session; otherwise it stays
			// empty and requests keep their existing email.
			var loggedInUserEmail = _ticketingService?.Session?.User != null ? _ticketingService?.Session?.Credentials?.Email ?? "" : "";

			if (models is not null)
			{
				// Flattens to (request, connection identifier) pairs, dropping null requests and
				// connections with a blank identifier.
				var requests = models
					.SelectMany(model => (model.ProductRequests ?? new List<GetRelationalProductsRequestModel>()).Select(request => new { request, model }))
					.Where(tuple => tuple.request is not null && !string.IsNullOrWhiteSpace(tuple.model.Connection.ConnectionIdentifier))
					.Select(tuple => new { tuple.request, tuple.model.Connection.ConnectionIdentifier });

				// For example, connections A and B that both carry requests equal under the
				// comparer produce one entry (first request, [A, B]).
				var result = requests
					.GroupBy(t => t.request, new ProductRequestEqualityComparer())
					.Select(group => (group.First().request, group.Select(item => item.ConnectionIdentifier)));

				if (!string.IsNullOrWhiteSpace(loggedInUserEmail) && result.Any())
				{
					foreach (var item in result)
					{
						// Mutates the grouped request objects themselves, so the email travels
						// with the requests that GetProducts later sends.
						item.Item1.Email = loggedInUserEmail;
					}
				}

				return result;
			}

			return new List<(GetRelationalProductsRequestModel, IEnumerable<string>)>();
		}

		private async Task<IEnumerable<PricedProduct>> GetProducts(GetRelationalProductsRequestModel request)
		{
			// A null request, a failed response or null content all yield an empty list rather
			// than an error.
			if (request == null)
			{
				return new List<PricedProduct>();
			}

			var response = await _webApi.GetRelationalProducts(request);
			return response.Success && response.Content is not null ? response.Content : new List<PricedProduct>();
		}

		private async Task<IEnumerable<PricedProduct>> GetProductsFromMultipleTasks(IEnumerable<Func<Task<IEnumerable<PricedProduct>>>> tasks)
		{
			// All factories start together and are awaited as one; an empty set of factories
			// completes with no products.
			var products = (await Task.WhenAll(tasks.Select(task => task())))?
					.SelectMany(x => x);

			return products ?? new List<PricedProduct>();
		}
	}
}
