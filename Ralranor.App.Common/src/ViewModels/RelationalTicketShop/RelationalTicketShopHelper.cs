/*
 * Builds product display view models for a ticket shop, either from a presentation group with its
 * priced products or from a search by start and destination station and tariff zone. Both entry
 * methods ask ICommonProductService for product groups. They then hand each group's (product group
 * type, string, date) tuples and priced products to CreateProductModels, which sets up one display
 * view model per product, adjusts its begin date and drops products whose begin date fails the
 * purchase check. Both entry methods discard the position paired with each model, so results keep
 * the order in which groups and products arrive. Two further methods add or remove the start and
 * end station parameters of a product item.
 */
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.ProductPresentation.ProductDialog;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.ProductPresentation.ProductPresentation;
using Ralranor.App.Common.Services;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.UserTracking;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Ralranor.App.Common.ViewModels.RelationalTicketShop {
	public static class RelationalTicketShopHelper {

		/// <summary>
		/// Each group sequence's Item1 holds tuples whose first, fourth and fifth members are
		/// projected into the shape CreateProductModels takes, and Item2 supplies the priced
		/// products; sequences are awaited one after another.
		/// </summary>
		public static async Task<IEnumerable<IProductDisplayViewModel>> GetProductsForProductGroup(
			ICoreApp coreApp,
			ProductPresentationGroup groupProductPresentationGroup,
			IEnumerable<PricedProduct> groupProducts,
			DateTime? departureDate = null) {
			var productSvc = coreApp.GetService<ICommonProductService>();
			var results = new List<IProductDisplayViewModel>();

			var groupProductSequences = productSvc.GetAllAvailableProductGroups(groupProductPresentationGroup, groupProducts);
			var products = new List<(IProductDisplayViewModel, int)>();
			foreach (var groupProductSequence in groupProductSequences) {
				products.AddRange(
					await CreateProductModels(
						coreApp,
						groupProductSequence.Item1.Select(gps => (gps.Item1, gps.Item4, gps.Item5)),
						groupProductSequence.Item2,
						departureDate)
					);
			}

			results.AddRange(products.Select(vp => vp.Item1));

			return results;
		}
		
		/// <summary>
		/// Works like GetProductsForProductGroup, except that the group lookup is awaited and is
		/// narrowed by stations, zones and productFilter.
		/// </summary>
		public static async Task<IEnumerable<IProductDisplayViewModel>> GetAllAvailableProducts(
			ICoreApp coreApp,
			Station startStation,
			Station destinationStation,
			TariffZone startZone,
			TariffZone destinationZone,
			IEnumerable<PricedProduct> products,
			IEnumerable<(ProductGroupType, string, DateTime)> productFilter,
			DateTime? departureDate = null) {
			var productSvc = coreApp.GetService<ICommonProductService>();
			var results = new List<IProductDisplayViewModel>();

			var productGroupData = await productSvc.GetAllAvailableProductGroups(startStation, destinationStation, startZone, destinationZone, products, productFilter);
			var productsNotOrdered = new List<(IProductDisplayViewModel, int)>();

			foreach (var (productGroupPresentationGroup, productGroupModels, pricedProducts) in productGroupData) {
				var productModels = await CreateProductModels(coreApp, productGroupModels.Select(p => (p.Item1, p.Item4, p.Item5)).ToList(), pricedProducts, departureDate);
				productsNotOrdered.AddRange(productModels);
			}
			results.AddRange(productsNotOrdered.Select(vp => vp.Item1).ToList());

			return results;

		}

		/// <summary>
		/// Entries whose product group type is null are skipped, so empty input or all-null entries
		/// give an empty result. Each kept model is paired with that product's Pos value.
		/// </summary>
		public static async Task<IEnumerable<(IProductDisplayViewModel, int)>> CreateProductModels(
			ICoreApp coreApp,
			IEnumerable<(ProductGroupType, string, DateTime)> products,
			IEnumerable<PricedProduct> pricedProducts,
			DateTime? departureDate = null) {

			var results = new List<(IProductDisplayViewModel, int)>();
			var productService = coreApp.GetService<ICommonProductService>();
			if (products.Any()) {
				foreach (var product in products) {
					if (product.Item1 != null) {
						// Narrows the shared priced products to those matching this entry's type,
						// string and date.
						var filteredPricedProducts = productService.FilterPricedProducts(product.Item1, product.Item2, product.Item3, pricedProducts);
						var productPresentationModel = new ProductGroupTypeModel
							(coreApp, product.Item1, product.Item2, product.Item3, 1, ProductPresentationGroupType.ProductGroupType);


						// Setup, the priced products, the relation container and both presentation
						// notifications all come before the begin and return parameters are read
						// below.
						var prodDisplayVm = coreApp.GetService<IProductDisplayViewModel>();
						prodDisplayVm.Setup(productPresentationModel, ProductPageVisitType.OnProductOverview);
						prodDisplayVm.WebApiProducts = filteredPricedProducts;
						prodDisplayVm.ProductItem.ProductRelationContainer = new ProductRelationContainer() {
							PricedProducts = filteredPricedProducts
						};
						prodDisplayVm.NotifyPresentation();
						await prodDisplayVm.NotifyPresentationCompletedAsync();
						var dateValidationOk = true;
						// A product without a begin parameter keeps dateValidationOk true and is
						// always included.
						if (prodDisplayVm.ProductItem.GetParameter(ParamOnScreenTypeType.BEGIN) is BeginParameter beginParameter) {
							if (departureDate.HasValue) {
								// Only an upper bound is applied: if MaxDate is the 10th and
								// departure is the 15th, the 10th is selected. Without a departure
								// date, the existing selected date stays.
								if(departureDate.Value > beginParameter.MaxDate)	{
									beginParameter.SelectedDate = beginParameter.MaxDate;
								}
								else {
									beginParameter.SelectedDate = departureDate.Value;
								}
							}

							// For day, month or year request units, the time of day is replaced
							// with the first presale rule's ValidBegin time and the date is kept.
							// For example, a selection at 14:30 with ValidBegin 03:00 becomes
							// 03:00 on the same day.
							if (beginParameter.RequestUnit == TimeUnitType.DAY || beginParameter.RequestUnit == TimeUnitType.MONTH || beginParameter.RequestUnit == TimeUnitType.YEAR) {
								if (beginParameter.PreSellingRules.Count > 0) {
									var preSellingRule = beginParameter.PreSellingRules.FirstOrDefault();
									if (preSellingRule != null) {
										var selectedDate = new DateTime(beginParameter.SelectedDate.Year, beginParameter.SelectedDate.Month, beginParameter.SelectedDate.Day, preSellingRule.ValidBegin.Hour, preSellingRule.ValidBegin.Minute, preSellingRule.ValidBegin.Second);
										beginParameter.SelectedDate = selectedDate;
									}
								}
							}
							// Runs after clamping and time adjustment, so it checks the final
							// selected date.
							if (!beginParameter.PurchaseAllowed(beginParameter.SelectedDate)) {
								dateValidationOk = false;
							}

							//update return date if return date is less than begin date
							if (prodDisplayVm.ProductItem.GetParameter(ParamOnScreenTypeType.RETURN_DATE) is ReturnDateParameter returnDateParameter) {
								// Only the date parts are compared; a return date earlier than the
								// begin date is moved to midnight of the begin day.
								if (beginParameter.SelectedDate.Date > returnDateParameter.SelectedDate.Date) {
									returnDateParameter.SelectedDate = beginParameter.SelectedDate.Date;
								}
							}

						}
						if (dateValidationOk) {
							results.Add((prodDisplayVm, product.Item1.Pos));
						}
					}
				}
			}

			return results;
		}
		
		/// <summary>
		/// Builds fresh parameters from the item's GattungId, price level, tariff id and version.
		/// The first STATION and first END_STATION parameters that are ProductParameterApp get a
		/// station value and are added. If CreateParameters returns null or a parameter is absent,
		/// that side is skipped.
		/// </summary>
		public static void AddDestAndStartParameterToProductItem(
			ICoreApp coreApp,
			ProductItem productItem,
			Station startPoint,
			TariffZone startZone,
			Station destinationPoint,
			TariffZone destinationZone) {
			var productSvc = coreApp.GetService<ICommonProductService>();

			var productItemParams = productSvc.CreateParameters(productItem.GattungId, productItem.PriceLevelId, productItem.TariffId, productItem.TariffVersion);
			var beginParam = productItemParams?.FirstOrDefault(pp => pp.Type == ParamOnScreenTypeType.STATION) as ProductParameterApp;
			var endParam = productItemParams?.FirstOrDefault(pp => pp.Type == ParamOnScreenTypeType.END_STATION) as ProductParameterApp;
			if (beginParam != null) {
				var firstValue = productSvc.CreateStationParameter(beginParam, startPoint, startZone);
				beginParam.SelectedValue = firstValue;
				productItem.AddParameter(beginParam);
			}
			if (endParam != null) {
				var lastValue = productSvc.CreateStationParameter(endParam, destinationPoint, destinationZone);
				endParam.SelectedValue = lastValue;
				productItem.AddParameter(endParam);
			}
		}

		/// <summary>
		/// Counterpart to AddDestAndStartParameterToProductItem; only the first parameter of each
		/// type is removed, so any further duplicates remain.
		/// </summary>
		public static void RemoveDestAndStartParameterFromProductItem(ProductItem productItem) {

			var beginStationParam = productItem.Parameters.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.STATION);
			if (beginStationParam != null) {
				productItem.RemoveParameter(beginStationParam);
			}
			var endStationParam = productItem.Parameters.FirstOrDefault(p => p.Type == ParamOnScreenTypeType.END_STATION);
			if (endStationParam != null) {
				productItem.RemoveParameter(endStationParam);
			}
		}
	}
}
