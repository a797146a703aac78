/*
 * Answers tariff lookups from ProductPresentation.Tariffs for the ticketing screens, keyed by
 * gattung id, price level id, tariff id and tariff version. LoadTariffs and FindProductGroupType
 * first resolve the requested date through GetPossibleTariffVersion, while the per-product lookups
 * match the tariff on the exact version passed in. Most per-product methods start from
 * GetProductFromGattungPriceLevelId and walk on to the tariff's product groups, the presentation
 * groups or the validity parameters. Lookups that find nothing return "", 0 or false rather than
 * throwing, and returned texts pass through RemoveReferenceChar.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing.ProductParameter;
using System;
using System.Collections.Generic;
using System.Linq;
using Ralranor.App.Module.Ticketing.NewProductParameter;

namespace Ralranor.App.Module.Ticketing.ProductService
{
	public partial class ProductService : IProductService
	{
		/// <summary>
		/// Builds one parameter per entry of ParametersOnScreen, keeping their order, then appends
		/// a ticket holder description parameter when the config has both the flag and a ticket
		/// holder config.
		/// </summary>
		public virtual IEnumerable<IProductParameter> CreateParameters(ProductGroupType productGroupType, string tariffId, DateTime tariffVersion)
		{
			var parameters = new List<Ralranor.App.Module.Ticketing.ProductParameter.ProductParameter>();

			foreach (var p in productGroupType.ParametersOnScreen)
			{
				var parameterType = p.Type;

				// load the image of CAPTION parameter

				var captionImage = p.Images?.NamedRessource?
					.FirstOrDefault(d => d.Name == NamedRessourceName.CAPTION)?.Res?.Value;

				// A blank or whitespace default is passed on as null, so the parameter never
				// carries an empty default.
				string defaultValue = null;
				if (!string.IsNullOrWhiteSpace(p.Default))
					defaultValue = p.Default;

				var parameter = new Ralranor.App.Module.Ticketing.ProductParameter.ProductParameter(parameterType, p.Pos, p.Title?.Value, captionImage, defaultValue);

				parameters.Add(parameter);
			}

			// A new parameter should be added for existing TicketHolders
			if (_productServiceConfig.HasTicketHolderParameter && _productServiceConfig.GetTicketHolderConfig != null)
			{
				//Determine highest position
				var newParamPos = parameters.Select(parameter => parameter.Position).DefaultIfEmpty().Max() + 1;
				// The position is one past the highest existing one: positions 2 and 5 give 6, and
				// an empty list gives 0 from DefaultIfEmpty, so 1.
				var parameter = new Ralranor.App.Module.Ticketing.ProductParameter.ProductParameter(ParamOnScreenTypeType.TICKET_HOLDER_DESCRIPTION, newParamPos, "TICKET_HOLDER_DESCRIPTION", null, null);
				parameters.Add(parameter);
			}

			return parameters;
		}

		/// <summary>
		/// Returns one entry per tariff id, at the version GetPossibleTariffVersion resolves for
		/// the given date. An id is left out when no tariff has that id at that version.
		/// </summary>
		private List<ProductPresentationTariff> LoadTariffs(DateTime tariffVersion, string specificTariff = "")
		{
			var tariffs = new List<ProductPresentationTariff>();

			// Null, empty or whitespace means all tariff ids; otherwise only the named id is
			// looked up.
			if (string.IsNullOrWhiteSpace(specificTariff))
			{
				//collect gattungfiels of all products from all tariffs
				foreach (var tariff in ProductPresentation.Tariffs)
				{
					var possibleTariffVersion = GetPossibleTariffVersion(tariff.Id, tariffVersion);
					// An id listed with several versions is met once per listing, but only its
					// first occurrence adds an entry, so the result follows the order in which ids
					// first appear.
					if (tariffs.FirstOrDefault(t => t.Id == tariff.Id) == null)
					{
						//add tariff
						var foundTariff = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariff.Id && t.Version == possibleTariffVersion);
						if (foundTariff != null)
							tariffs.Add(foundTariff);
					}
				}
			}
			else
			{
				var possibleTariffVersion = GetPossibleTariffVersion(specificTariff, tariffVersion);
				var foundTariff = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == specificTariff && t.Version == possibleTariffVersion);
				if (foundTariff != null)
					tariffs.Add(foundTariff);
			}

			return tariffs;
		}

		/// <summary>
		/// Returns distinct gattung ids in order of first appearance. The charging-product flag
		/// switches the source to GuthabenProdukte; the two match-type flags filter products by
		/// their price level's match type, and when both are set a product passing either test is
		/// taken.
		/// </summary>
		public IEnumerable<string> GetAllGattungIds(DateTime tariffVersion, bool onlyPauschalMatchTypeTickets = false, bool onlyAllMatchTypeTickets = false, bool onlyStripeTicketsChargingProducts = false, string specificTariff = "")
		{
			var gattungIds = new List<string>();

			var tariffs = LoadTariffs(tariffVersion, specificTariff);

			if (onlyStripeTicketsChargingProducts)
			{
				foreach (var p in tariffs.Where(t => t.GuthabenProdukte != null))
				{
					foreach (var gp in p.GuthabenProdukte)
					{
						// Because both match-type flags are tested here, setting either one
						// together with the charging-product flag yields an empty list.
						if (!gattungIds.Contains(gp.Gattung) && !onlyPauschalMatchTypeTickets && !onlyAllMatchTypeTickets)
						{
							gattungIds.Add(gp.Gattung);
						}
					}
				}
			}
			else
			{
				foreach (var tariff in tariffs)
				{
					foreach (var p in tariff.Products)
					{
						if (!gattungIds.Contains(p.GattungId))
						{
							if (!onlyPauschalMatchTypeTickets && !onlyAllMatchTypeTickets)
							{
								gattungIds.Add(p.GattungId);
							}
							else
							{
								if (onlyPauschalMatchTypeTickets)
								{
									// A product without a price level id counts as pauschal; one
									// with an id counts only if the level exists and its match
									// type is specified as L.
									var isPauschal = true;
									if (!string.IsNullOrWhiteSpace(p.PriceLevelId))
									{
										var priceLevel = GetPriceLevel(p.PriceLevelId, tariff.Id, tariff.Version);

										isPauschal = priceLevel != null && priceLevel.MatchTypeSpecified && priceLevel.MatchType == PriceLevelValueTypeMatchType.L;
									}

									if (isPauschal)
									{
										gattungIds.Add(p.GattungId);
										// Skips the W test for a product already added, so it is
										// not tested twice.
										continue;
									}
								}

								if (onlyAllMatchTypeTickets)
								{
									if (!string.IsNullOrWhiteSpace(p.PriceLevelId))
									{
										var priceLevel = GetPriceLevel(p.PriceLevelId, tariff.Id, tariff.Version);

										// A product without a price level id passes this test too;
										// otherwise the level must exist with match type specified
										// as W.
										if (priceLevel == null || !priceLevel.MatchTypeSpecified || priceLevel.MatchType != PriceLevelValueTypeMatchType.W)
										{
											continue;
										}
									}

									gattungIds.Add(p.GattungId);
								}
							}
						}
					}
				}
			}
			return gattungIds;
		}

		/// <summary>
		/// Collects distinct price level ids of all products whose level exists and has no match
		/// type or one other than W and L; a null tariff id loads every tariff.
		/// </summary>
		public IEnumerable<string> GetAllPriceLevelIds(DateTime tariffVersion, string specificTariff = null)
		{
			var priceLevelIds = new List<string>();

			var tariffs = LoadTariffs(tariffVersion, specificTariff);

			foreach (var tariff in tariffs)
			{
				foreach (var p in tariff.Products)
				{
					var priceLevel = GetPriceLevel(p.PriceLevelId, tariff.Id, tariff.Version);

					if (priceLevel != null)
					{
						if (!priceLevel.MatchTypeSpecified ||
							(priceLevel.MatchTypeSpecified && priceLevel.MatchType != PriceLevelValueTypeMatchType.W &&
							 priceLevel.MatchType != PriceLevelValueTypeMatchType.L))
						{
							if (!priceLevelIds.Contains(p.PriceLevelId))
							{
								priceLevelIds.Add(p.PriceLevelId);
							}
						}
					}
				}
			}
			return priceLevelIds;
		}

		/// <summary>
		/// Resolves the version first, then falls back to the first tariff in the list when none
		/// matches, so with a blank id any tariff at that version is taken. Throws when the tariff
		/// list is empty; returns null when the group id is missing.
		/// </summary>
		public ProductGroupType FindProductGroupType(string productGroupId, string tariffId, DateTime tariffVersion)
		{
			var possibleTariffVersion = GetPossibleTariffVersion(tariffId, tariffVersion);
			var currentTariff = string.IsNullOrWhiteSpace(tariffId)
				? ProductPresentation.Tariffs.FirstOrDefault(t => t.Version == possibleTariffVersion)
				  ?? ProductPresentation.Tariffs.First()
				: ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version == possibleTariffVersion)
				  ?? ProductPresentation.Tariffs.First();
			return currentTariff.ProductGroups.FirstOrDefault(p => p.Id == productGroupId);
		}

		/// <summary>
		/// Matches the tariff on the exact version given, without GetPossibleTariffVersion, and
		/// falls back to the first tariff. A blank price level id matches any product of the
		/// gattung.
		/// </summary>
		public int GetTravellerCount(string gattungsId, string priceLevelId, string tariffId, DateTime tariffVersion)
		{
			var currentTariff = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version == tariffVersion)
								?? ProductPresentation.Tariffs.First();

			var productRef = currentTariff.Products.FirstOrDefault(p =>
				p.GattungId == gattungsId && (string.IsNullOrWhiteSpace(priceLevelId) || p.PriceLevelId == priceLevelId ||
											 IsMatchingPriceLevel(p.PriceLevelId, tariffId, tariffVersion)));

			// Products or passenger values that are missing count as 0 travellers.
			return productRef?.NamedPassengers?.Value ?? 0;
		}

		/// <summary>
		/// Walks product, then the product group whose assigned refs name the product's id or
		/// gattung, then the presentation group that references that product group, and returns
		/// that group's title.
		/// </summary>
		public string GetGroupId(string gattungsId, string priceLevelId, string tariffId, DateTime tariffVersion)
		{
			var product = GetProductFromGattungPriceLevelId(gattungsId, priceLevelId, tariffId, tariffVersion);

			if (product != null && ProductPresentation.Tariffs != null && ProductPresentation.Groups != null)
			{
				var currentTariff = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version == tariffVersion);

				if (currentTariff != null && currentTariff.ProductGroups != null)
				{
					// The first group matching by priced product id or by gattung wins, so two
					// groups sharing a gattung resolve to whichever is listed first.
					var productGroup = currentTariff.ProductGroups.FirstOrDefault(p => p.AssignedProductRefs.Any(ap=>ap.pricedProductId == product.Id || ap.gattungId == product.GattungId));

					if (productGroup != null && !string.IsNullOrWhiteSpace(productGroup.Id))
					{
						var group = ProductPresentation.Groups.FirstOrDefault(pg =>
							pg.ProductGroupRefs != null &&
							pg.ProductGroupRefs.Any(r => r.Value == productGroup.Id));

						if (group != null)
						{
							return group.Title.Value.RemoveReferenceChar();
						}
					}
				}
			}

			return "";
		}
		
		/// <summary>
		/// Same product group search as GetGroupId, but returns the product group's own title.
		/// </summary>
		public string GetProductNameId(string gattungsId, string priceLevelId, string tariffId, DateTime tariffVersion)
		{
			var product = GetProductFromGattungPriceLevelId(gattungsId, priceLevelId, tariffId, tariffVersion);

			if (product != null)
			{
				var currentTariff = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version == tariffVersion);
				var productGroup = currentTariff?.ProductGroups?.FirstOrDefault(p => p.AssignedProductRefs.Any(ap=>ap.pricedProductId == product.Id || ap.gattungId == product.GattungId));

				if (productGroup != null)
				{
					return productGroup.Title.Value.RemoveReferenceChar();
				}
			}

			return "";
		}

		public string GetSpecificProductNameId(string gattungsId, string priceLevelId, string tariffId, DateTime tariffVersion)
		{
			var product = GetProductFromGattungPriceLevelId(gattungsId, priceLevelId, tariffId, tariffVersion);
			if (product != null)
			{
				return product.Name.RemoveReferenceChar();
			}

			return "";
		}

		/// <summary>
		/// Returns null when the product group has no DETAIL resource, but "" when no product or
		/// product group is found, so callers can tell the two apart.
		/// </summary>
		public string GetProductDetailId(string gattungsId, string priceLevelId, string tariffId, DateTime tariffVersion)
		{
			var product = GetProductFromGattungPriceLevelId(gattungsId, priceLevelId, tariffId, tariffVersion);

			if (product != null)
			{
				var currentTariff = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version == tariffVersion);
				var productGroup = currentTariff?.ProductGroups?.FirstOrDefault(p => p.AssignedProductRefs.Any(ap=>ap.pricedProductId == product.Id || ap.gattungId == product.GattungId));

				if (productGroup != null)
				{
					var productNameRessource = productGroup.TextElements.NamedRessource.FirstOrDefault(r =>
					r.Name == NamedRessourceName.DETAIL);

					if (productNameRessource == null)
						return null;

					return productNameRessource.Res.Value.RemoveReferenceChar();
				}
			}

			return "";
		}

		/// <summary>
		/// Reads the HINT resource from the product's own text elements, not from its product
		/// group; "" when the product or the resource is absent.
		/// </summary>
		public string GetProductHintId(string gattungsId, string priceLevelId, string tariffId, DateTime tariffVersion)
		{
			var product = GetProductFromGattungPriceLevelId(gattungsId, priceLevelId, tariffId, tariffVersion);

			var productHintRessource = product?.TextElements?.NamedRessource?.FirstOrDefault(r =>
				r.Name == NamedRessourceName.HINT);

			if (productHintRessource != null)
			{
				var productNameRessource = product.TextElements.NamedRessource.FirstOrDefault(r =>
				r.Name == NamedRessourceName.HINT);

				if (productNameRessource == null)
					return null;

				return productNameRessource.Res.Value.RemoveReferenceChar();
			}

			return "";
		}

		/// <summary>
		/// Allowed means the product's outbound validity in the exact tariff version has a MaxCount
		/// above 0.
		/// </summary>
		public bool PurchaseInAdvanceAllowed(string gattungsId, string priceLevelId, string tariffId, DateTime tariffVersion)
		{
			var product = GetProductFromGattungPriceLevelId(gattungsId, priceLevelId, tariffId, tariffVersion);
			if (product != null)
			{
				var currentTariff = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version == tariffVersion);
				var validity = currentTariff?.Parameters.Validities.FirstOrDefault(v => v.Id == product.ValidityId);
				if (validity != null)
					return validity.PurchaseInAdvance.MaxCount > 0;
			}
			return false;
		}

		/// <returns>max number of seconds a purchase in advance is allowed</returns>
		public int PurchaseInAdvanceTimeWindow(string gattungsId, string priceLevelId, string tariffId, DateTime tariffVersion, bool returnDateParameter = false)
		{
			// Converts the validity's purchase-in-advance count and unit into seconds; any missing
			// product, tariff or validity gives 0.
			var product = GetProductFromGattungPriceLevelId(gattungsId, priceLevelId, tariffId, tariffVersion);
			if (product != null)
			{
				// The return flag selects the validity of the return leg instead of the outbound
				// one.
				string validityId = returnDateParameter ? product.ReturnValidityId : product.ValidityId;

				var currentTariff = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version == tariffVersion);
				var validity = currentTariff?.Parameters.Validities.FirstOrDefault(v => v.Id == validityId);
				if (validity != null)
				{
					// Units not listed below fall through to the final 0.
					switch (validity.PurchaseInAdvance.TimeUnit)
					{
						case TimeUnitType.T:

							// T counts days: MaxCount 3 gives 3 * 86400 = 259200 seconds.
							return validity.PurchaseInAdvance.MaxCount * 24 * 60 * 60;
						case TimeUnitType.M:
							var now = _timeService.CurrentServerTime;
							// A month is taken as the length of the server's current month times
							// the count: MaxCount 2 in a 30-day month gives 30 * 2 * 86400 =
							// 5184000 seconds.
							int days = DateTime.DaysInMonth(now.Year, now.Month);
							return days * validity.PurchaseInAdvance.MaxCount * 24 * 60 * 60;
						case TimeUnitType.W:
							return 7 * validity.PurchaseInAdvance.MaxCount * 24 * 60 * 60;
						// Lowercase h counts hours and lowercase m counts minutes, unlike
						// uppercase M for months.
						case TimeUnitType.h:
							return validity.PurchaseInAdvance.MaxCount * 60 * 60;
						case TimeUnitType.m:
							return validity.PurchaseInAdvance.MaxCount * 60;
					}
				}
			}
			return 0;
		}

		/// <summary>
		/// Lazy iterator yielding one pair per product in the exact tariff version whose gattung
		/// and price level both match exactly: the outbound window first, then the return window,
		/// both in seconds.
		/// </summary>
		public IEnumerable<PurchaseInAdvanceRestrictions> PurchaseInAdvanceRestrictions(string gattungsId, string priceLevelId, string tariffId, DateTime tariffVersion)
		{
			var currentTariff = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version == tariffVersion);
			// An unknown tariff or version yields an empty sequence rather than null.
			if (currentTariff == null)
				yield break;
			foreach (var product in currentTariff.Products.Where(p => p.GattungId == gattungsId && p.PriceLevelId == priceLevelId))
			{
				var time1 = PurchaseInAdvanceTimeWindow(product.GattungId, product.PriceLevelId, tariffId, tariffVersion);
				var time2 = PurchaseInAdvanceTimeWindow(product.GattungId, product.PriceLevelId, tariffId, tariffVersion, true);
				yield return new PurchaseInAdvanceRestrictions(time1, time2);
			}
		}
	}
}
