/*
 * Turns a product reference state, a set of IDs for price level, Gattung, via, service class,
 * reduction, tariff class, validity and category, into selectable parameter objects with a
 * resolved title, explanation and icon, and turns such parameters back into a state.
 * NextPossibleParameter walks the levels in a fixed order: price level, Gattung, service class,
 * reduction, tariff class, validity. It calls the matching Find method for each level and goes
 * deeper while the caller's predicate accepts the result. Along the way it may overwrite the
 * service class, reduction, tariff class and validity IDs in the caller's ProductRefState with
 * replacements. The service class, reduction, tariff class and validity Find methods look in a
 * supplied candidate list first and then in the read service for the mobile application type.
 * IndexOfGattung ranks Gattung candidates, and GetPriceFromPricedProducts reads a price from the
 * candidate ranked next.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using System;
using System.Collections.Generic;
using System.Linq;
using ProductParameter = Ralranor.App.Common.ProductPresentation.ProductParameter;


namespace Ralranor.App.Common.Services
{
	public partial class CommonProductService : ProductService, ICommonProductService
	{
		public CommonProductService(ICoreProtocol coreApp) : base(coreApp) { }

		#region FindParameterValueApp

		/// <summary>
		/// Resolves the state's service class from a ServiceClassValueType in
		/// currentPossibleParameters with the same ID, or else from the service classes read for
		/// the tariff and version with isTariffCompleted false. Returns null when neither source
		/// matches, including when the read yields null. The explanation stays a text resource
		/// here, while the overload taking matchingPriceLevels resolves it to a string.
		/// </summary>
		public ServiceClassParameter FindServiceClassParameter(ProductRefState product, string tariffId, string possibleTariffVersion, List<ParameterValueApp> currentPossibleParameters)
		{
			var scParameter = currentPossibleParameters.OfType<ServiceClassValueType>().FirstOrDefault(p => p.Id == product?.ServiceClassId) ??
				_pricedProductRefTypeReadService.ReadServiceClasses(
					tariffId: tariffId,
					tariffVersion: possibleTariffVersion,
					applicationType: TicketShopSalesType.APPLICATIONTYPE_MOBILE.Id,
					isTariffCompleted: false
				)?.FirstOrDefault(sc => product?.ServiceClassId == sc.Id);

			if (scParameter != null)
			{
				var scTitle = _commonProductPresentationUtil.GetTextResource(_coreApp, scParameter.Title.Value, tariffId);
				ITextResource scExplanation = null;
				Ralranor.App.Core.Contracts.UserInterface.Style.IImage scIcon = null;
				ITextResource resource = _commonProductPresentationUtil.GetTextResource(_coreApp, scParameter.TextElements?.NamedRessource?.FirstOrDefault(te => te.Name == NamedRessourceName.description)?.Res.Value, tariffId);
				if(resource != null)
				{
					scExplanation = resource;
				}
				IImage scImage;
				// Only an entry named image is considered. When GetImageEnum returns false, scIcon
				// stays null and the standardIcon field is used instead; if that is also null, no
				// icon is set.
				if (_commonProductPresentationUtil.GetImageEnum(scParameter.Images?.NamedRessource?.FirstOrDefault(ie => ie.Name == NamedRessourceName.image)?.Res.Value, out scImage))
				{
					scIcon = scImage;
				}

				var sc = new ServiceClassParameter(product.ServiceClassId, Core.Extensions.ResourcesCacheServiceExtensions.GetTariffResString(_resourcesCacheService, scTitle));
				if (scExplanation != null) sc.Explanation = scExplanation;
				if (scIcon != null) sc.ServiceClassIcon = scIcon;
				else if (standardIcon != null) sc.ServiceClassIcon = standardIcon;

				return sc;
			}

			return null;
		}

		/// <summary>
		/// Same lookup order as FindServiceClassParameter, keyed on ReductionTypeId: the candidate
		/// list first, then the reduction types from the read service, with null when nothing
		/// matches.
		/// </summary>
		public ReductionParameter FindReductionParameter(ProductRefState product, string tariffId, string possibleTariffVersion, List<ParameterValueApp> currentPossibleParameters)
		{
			var reductionParamValueType = currentPossibleParameters.OfType<ReductionTypeValueType>().FirstOrDefault(p => p.Id == product?.ReductionTypeId) ??
				_pricedProductRefTypeReadService.ReadReductionTypes(
					tariffId: tariffId,
					tariffVersion: possibleTariffVersion,
					applicationType: TicketShopSalesType.APPLICATIONTYPE_MOBILE.Id,
					isTariffCompleted: false)?.
					FirstOrDefault(red => product?.ReductionTypeId == red.Id);

			if (reductionParamValueType != null)
			{
				var title = _commonProductPresentationUtil.GetTextResource(_coreApp, reductionParamValueType.Title.Value, tariffId);
				ITextResource explanation = null;
				Ralranor.App.Core.Contracts.UserInterface.Style.IImage icon = null;

				ITextResource resource = _commonProductPresentationUtil.GetTextResource(_coreApp, reductionParamValueType.TextElements?.NamedRessource?.FirstOrDefault(te => te.Name == NamedRessourceName.description)?.Res.Value, tariffId);
				if (resource != null)
				{
					explanation = resource;
				}
				IImage image;
				if (_commonProductPresentationUtil.GetImageEnum(reductionParamValueType.Images?.NamedRessource?.FirstOrDefault(ie => ie.Name == NamedRessourceName.image)?.Res.Value, out image))
				{
					icon = image;
				}

				// A null, empty or whitespace-only reduction ID in the state is replaced by the
				// matched type's own ID.
				string reductionTypeId = String.IsNullOrWhiteSpace(product.ReductionTypeId) ? reductionParamValueType.Id : product.ReductionTypeId;
				var reductionParameter = new ReductionParameter(reductionTypeId, Core.Extensions.ResourcesCacheServiceExtensions.GetTariffResString(_resourcesCacheService, title));
				if (explanation != null) reductionParameter.Explanation = explanation;
				if (icon != null) reductionParameter.ReductionIcon = icon;
				else if (standardIcon != null) reductionParameter.ReductionIcon = standardIcon;

				return reductionParameter;
			}

			return null;
		}

		public TariffClassParameter FindTariffClassParameter(ProductRefState product, string tariffId, string possibleTariffVersion, List<ParameterValueApp> currentPossibleParameters)
		{
			var tcParameter = currentPossibleParameters.OfType<TariffClassValueType>().FirstOrDefault(p => p.Id == product?.TariffClassId) ??
				_pricedProductRefTypeReadService.ReadTariffClasses(
					tariffId: tariffId,
					tariffVersion: possibleTariffVersion,
					applicationType: TicketShopSalesType.APPLICATIONTYPE_MOBILE.Id,
					isTariffCompleted: false)?.FirstOrDefault(tc => product?.TariffClassId == tc.Id);

			if (tcParameter != null)
			{
				var tcTitle = _commonProductPresentationUtil.GetTextResource(_coreApp, tcParameter.Title.Value, tariffId);
				ITextResource tcExplanation = null;
				Ralranor.App.Core.Contracts.UserInterface.Style.IImage tcIcon = null;

				var resource = _commonProductPresentationUtil.GetTextResource(_coreApp, tcParameter.TextElements.NamedRessource.FirstOrDefault(te => te.Name == NamedRessourceName.description)?.Res.Value, tariffId);
				if (resource != null)
				{
					tcExplanation = resource;
				}
				IImage tcImage;
				if (_commonProductPresentationUtil.GetImageEnum(tcParameter.Images?.NamedRessource?.FirstOrDefault(ie => ie.Name == NamedRessourceName.image)?.Res.Value, out tcImage))
				{
					tcIcon = tcImage;
				}
				// The price lookup uses only the price level, Gattung, tariff and version, not the
				// tariff class, so every tariff class resolved for the same state shows the same
				// amount. A missing product or price gives 0.
				var pricedProduct = GetProduct(product.PriceLevelId, product.GattungId, tariffId, possibleTariffVersion);
				var tariffClassParameter = new TariffClassParameter(product.TariffClassId, Core.Extensions.ResourcesCacheServiceExtensions.GetTariffResString(_resourcesCacheService, tcTitle), pricedProduct?.Price?.Amount ?? 0.0M);
				if (tcExplanation != null) tariffClassParameter.Explanation = tcExplanation;
				if (tcIcon != null) tariffClassParameter.TariffClassIcon = tcIcon;
				else if (standardIcon != null) tariffClassParameter.TariffClassIcon = standardIcon;

				return tariffClassParameter;
			}

			return null;
		}

		/// <summary>
		/// Validity counterpart of FindTariffClassParameter, keyed on ValidityId, with the same
		/// price lookup and the same 0 default.
		/// </summary>
		public ValidityParameter FindValidityParameter(ProductRefState product, string tariffId, string possibleTariffVersion, List<ParameterValueApp> currentPossibleParameters)
		{
			var valParameter = currentPossibleParameters.OfType<ValidityValueType>().FirstOrDefault(p => p.Id == product?.ValidityId) ??
				_pricedProductRefTypeReadService.ReadValidities(
					tariffId: tariffId,
					tariffVersion: possibleTariffVersion,
					applicationType: TicketShopSalesType.APPLICATIONTYPE_MOBILE.Id,
					isTariffCompleted: false)?.FirstOrDefault(tc => product?.ValidityId == tc.Id);

			if (valParameter != null)
			{
				ITextResource valExplanation = null;
				IImage valIcon = null;
				var valTitle = _commonProductPresentationUtil.GetTextResource(_coreApp, valParameter.Title.Value, tariffId);
				var resource = _commonProductPresentationUtil.GetTextResource(_coreApp, valParameter.TextElements.NamedRessource.FirstOrDefault(te => te.Name == NamedRessourceName.description)?.Res.Value, tariffId);
				if (resource != null)
				{
					valExplanation = resource;
				}
				IImage valImage;
				if (_commonProductPresentationUtil.GetImageEnum(valParameter.Images?.NamedRessource?.FirstOrDefault(ie => ie.Name == NamedRessourceName.image)?.Res.Value, out valImage))
				{
					valIcon = valImage;
				}

				var pricedProduct = GetProduct(product.PriceLevelId, product.GattungId, tariffId, possibleTariffVersion);

				var validityParameter = new ValidityParameter(product.ValidityId, Core.Extensions.ResourcesCacheServiceExtensions.GetTariffResString(_resourcesCacheService, valTitle), pricedProduct?.Price?.Amount ?? 0.0M);
				if (valExplanation != null) validityParameter.Explanation = valExplanation;
				if (valIcon != null) validityParameter.ValidityIcon = valIcon;
				else if (standardIcon != null) validityParameter.ValidityIcon = standardIcon;

				return validityParameter;
			}

			return null;
		}
		#endregion

		/// <summary>
		/// Takes the first parameter of each type, subtypes included; later duplicates are ignored,
		/// and an absent type gives a null ID. The IDs are passed by position: price level,
		/// Gattung, via, service class, reduction, tariff class, validity, category. Example: a
		/// list holding only a GattungsParameter G and a ValidityParameter V gives a state with G
		/// and V set and the other six IDs null.
		/// </summary>
		public override ProductRefState GetSelectedParameterState(List<ParameterValueApp> parameters, Func<ParameterValueApp, bool> p = null)
		{
			var ausschreibung = parameters.OfType<ProductParameter.PriceLevelParameter>().FirstOrDefault(t => t is ProductParameter.PriceLevelParameter);
			var gattung = parameters.OfType<ProductParameter.GattungsParameter>().FirstOrDefault(t => t is ProductParameter.GattungsParameter);
			var regio = parameters.OfType<ProductParameter.ViaParameter>().FirstOrDefault(t => t is ProductParameter.ViaParameter);
			var fkGroesse = parameters.OfType<ProductParameter.ServiceClassParameter>().FirstOrDefault(t => t is ProductParameter.ServiceClassParameter);
			var fkTyp = parameters.OfType<ProductParameter.ReductionParameter>().FirstOrDefault(t => t is ProductParameter.ReductionParameter);
			var preisstufe = parameters.OfType<ProductParameter.TariffClassParameter>().FirstOrDefault(t => t is ProductParameter.TariffClassParameter);
			var validity = parameters.OfType<ProductParameter.ValidityParameter>().FirstOrDefault(t => t is ProductParameter.ValidityParameter);
			var category = parameters.OfType<ProductParameter.CategoryParameter>().FirstOrDefault(t => t is ProductParameter.CategoryParameter);

			return new ProductRefState(
					ausschreibung?.Id,
					gattung?.Id,
					regio?.Id,
					fkGroesse?.Id,
					fkTyp?.Id,
					preisstufe?.Id,
					validity?.Id,
					category?.Id
					);
		}
		#region NextPossibleParameter

		/// <summary>
		/// Each rejection branch adds only the rejected level's parameter and then returns, so the
		/// list holds at most one element. An empty list means that every level up to validity was
		/// accepted, or that a reduction or tariff class lookup still found nothing after its
		/// fallback. Those fallbacks change the passed ProductRefState in place.
		/// </summary>
		public override List<ParameterValueApp> NextPossibleParameter(Func<ProductParameter.ParameterValueApp, bool> allParametersEqualSelectedParameter, Func<ProductParameter.ParameterValueApp, bool> p, ProductRefState product, string tariffId, string possibleTariffVersion)
		{
			// Nothing is added to this list during the descent, so the Find calls below find no
			// candidates in it and resolve from the read service or from priced products.
			List<ParameterValueApp> parameters = new List<ParameterValueApp>();
			var priceLevelParameter = FindPriceLevelParameter(product, tariffId, possibleTariffVersion, parameters);

			if (allParametersEqualSelectedParameter(priceLevelParameter))
			{
				var gattungsParam = FindGattungsParameter(product, tariffId, possibleTariffVersion, parameters);

				if (allParametersEqualSelectedParameter(gattungsParam))
				{
					// A blank state price level falls back to the ID of the price level parameter
					// just accepted, and _priceLevelMap supplies the set of matching levels for
					// it.
					var priceLevel = string.IsNullOrWhiteSpace(product?.PriceLevelId) ? priceLevelParameter.Id : product.PriceLevelId;
					var matchingPriceLevels = _priceLevelMap.MatchingPriceLevels(priceLevel, tariffId, possibleTariffVersion);
					// For a selected level in the matching set, matchingPriceLevels.Contains is also
					// tested against each product's own price level.
					IEnumerable<PricedProduct> products = _pricedProductService.FilterProduct(p => p.IdentExternal == product?.GattungId && p.Pv == tariffId && (string.IsNullOrWhiteSpace(p.Price.PriceLevelIdent) || p.Price.PriceLevelIdent == product?.PriceLevelId || (matchingPriceLevels.Contains(product?.PriceLevelId) && matchingPriceLevels.Contains(p.Price.PriceLevelIdent))));

					// Every deeper level searches the products sequence built above, and the
					// service class and reduction fallbacks may narrow it.
					var serviceClassParam = FindServiceClassParameter(product, tariffId, possibleTariffVersion, parameters);

					// Goes deeper when the predicate accepts the service class parameter. The
					// second operand also allows this when the state has no service class or the
					// read service does not list it, but only together with a
					// ServiceClassParameter already present in parameters.
					if (allParametersEqualSelectedParameter(serviceClassParam) || ((product?.ServiceClassId == null || _pricedProductRefTypeReadService.ReadServiceClasses(tariffId, possibleTariffVersion, TicketShopSalesType.APPLICATIONTYPE_MOBILE.Id, false)?.Any(sc => sc.Id == product?.ServiceClassId) == false) && parameters.Any(param => param is ProductParameter.ServiceClassParameter)))
					{
						{
							// Looks for the state's service class among the journey parts of each
							// product's authority. Products whose FindAuthority result is null are
							// skipped, and the first match wins.
							var currentServiceClass = (from s in products
													   let authority = _pricedProductService.FindAuthority(s)
													   where authority != null
													   from serviceClass in authority.Journey.Part
													   where serviceClass.Id == product?.ServiceClassId
													   select serviceClass).FirstOrDefault();

							if (currentServiceClass == null)
							{
								// No product offers the state's service class, so _priceLevelMap
								// is asked for a replacement, with an empty string passed when the
								// state has none. Because the query below selects s inside the
								// loop over parts, a product can appear once for each matching
								// part.
								var newServiceClassId = _priceLevelMap.FindReplacementServiceClass(product?.ServiceClassId ?? string.Empty, tariffId, possibleTariffVersion);

								var newScProducts = (from s in products
													 let authority = _pricedProductService.FindAuthority(s)
													 where authority != null
													 from serviceClass in authority.Journey.Part
													 where serviceClass.Id == newServiceClassId
													 select s).ToList();

								if (newScProducts.Any())
								{
									currentServiceClass = (from s in newScProducts
														   let authority = _pricedProductService.FindAuthority(s)
														   where authority != null
														   from serviceClass in authority.Journey.Part
														   where serviceClass.Id == newServiceClassId
														   select serviceClass).FirstOrDefault();

									// Only when some product offers the replacement are products
									// narrowed to them and the replacement written into the
									// caller's state. Otherwise the state keeps its old ID,
									// currentServiceClass stays null and the else branch below
									// runs.
									products = newScProducts;

									product.ServiceClassId = newServiceClassId;
								}
							}

							if (currentServiceClass != null)
							{
								{
									var reductionParam = FindReductionParameter(
										product, tariffId, possibleTariffVersion, parameters);

									if (allParametersEqualSelectedParameter(reductionParam))
									{
										// The same search one level deeper: the reduction card
										// must belong to the state's service class on a product's
										// authority, and its type ID must equal the state's
										// reduction ID.
										var currentReduction = (from s in products
																let authority = _pricedProductService.FindAuthority(s)
																where authority != null
																from serviceClass in authority.Journey.Part
																where serviceClass.Id == product?.ServiceClassId
																from reduction in serviceClass.ReductionCard
																where reduction.Type.Id == product?.ReductionTypeId
																select reduction).FirstOrDefault();

										if (currentReduction == null)
										{
											// The replacement depends on both the old reduction ID
											// and the current service class, which may be the
											// replacement written above. Missing IDs are passed as
											// empty strings.
											var newReductionTypeId = _priceLevelMap.FindReplacementReduction(product?.ReductionTypeId ?? string.Empty, product?.ServiceClassId ?? string.Empty, tariffId, possibleTariffVersion);
											var newRedProducts =
												(from s in products
												 let authority = _pricedProductService.FindAuthority(s)
												 where authority != null
												 from serviceClass in authority.Journey.Part
												 where serviceClass.Id == product?.ServiceClassId
												 from reduction in serviceClass.ReductionCard
												 where reduction.Type.Id == newReductionTypeId
												 select s).ToList();

											if (newRedProducts.Any())
											{
												currentReduction = (from s in newRedProducts
																	let authority = _pricedProductService.FindAuthority(s)
																	where authority != null
																	from serviceClass in authority.Journey.Part
																	where serviceClass.Id == product?.ServiceClassId
																	from reduction in serviceClass.ReductionCard
																	where reduction.Type.Id == newReductionTypeId
																	select reduction).FirstOrDefault();

												// As with the service class, products and the
												// state's ReductionTypeId change only when some
												// product has the replacement reduction. Otherwise
												// currentReduction stays null and the method returns
												// without adding a parameter.
												products = newRedProducts;

												product.ReductionTypeId = newReductionTypeId;

											}
										}

										if (currentReduction != null)
										{
											{
												var tcParam = FindTariffClassParameter(product, tariffId, possibleTariffVersion, parameters);

												if (allParametersEqualSelectedParameter(tcParam))
												{
													// Tariff classes are read directly from each
													// product's TariffClass array, not through the
													// authority.
													var currentTc = (from s in products
																	 from tc in s.TariffClass
																	 where tc.Id == product?.TariffClassId
																	 select tc).FirstOrDefault();

													if (currentTc == null)
													{
														// Fallback: the distinct tariff classes of the
														// remaining products are sorted by ID with the
														// default string comparer, and the state's ID is
														// looked up in that order.
														var preisklassen = products.SelectMany(pro => pro.TariffClass).Distinct().ToList();
														var sortedTariffClasses = preisklassen.Select(t => t.Id).Order().ToList();
														int i = sortedTariffClasses.IndexOf(product?.TariffClassId ?? string.Empty);

														// The state's tariff class is cleared and set again
														// only when IndexOf returns more than 0, to the ID
														// sorted just before it. A result of 0, or -1 for an
														// absent ID, leaves it null, and currentTc below is
														// then searched with that null ID.
														product.TariffClassId = null;

														if (i > 0)
														{
															product.TariffClassId = sortedTariffClasses[i - 1];
														}

														currentTc = (from s in products
																	 from tc in s.TariffClass
																	 where tc.Id == product?.TariffClassId
																	 select tc).FirstOrDefault();
													}

													if (currentTc != null)
													{
														{
															var valParam = FindValidityParameter(product, tariffId, possibleTariffVersion, parameters);

															if (allParametersEqualSelectedParameter(valParam))
															{
																// Validity is searched only inside the tariff class
																// that matches the state on each product.
																var currentValidity = (from s in products
																					   from tc in s.TariffClass
																					   where tc.Id == product?.TariffClassId
																					   from val in tc.Validity
																					   where val.Id == product?.ValidityId
																					   select val).FirstOrDefault();

																if (currentValidity == null)
																{
																	// Works like the tariff class fallback, over the
																	// validities of the current tariff class: ValidityId
																	// becomes the ID sorted before it, or null. Nothing
																	// is added in either case, so an accepted validity
																	// level ends with an empty list.
																	var validities = (from s in products
																					  from tc in s.TariffClass
																					  where tc.Id == product?.TariffClassId
																					  from validity in tc.Validity
																					  select validity).ToList();

																	var sortedValidities = validities.Select(t => t.Id).Order().ToList();
																	int i = sortedValidities.IndexOf(product?.ValidityId ?? string.Empty);

																	product.ValidityId = null;

																	if (i > 0)
																	{
																		product.ValidityId = sortedValidities[i - 1];
																	}
																}
															}
															else
															{
																parameters.Add(valParam);
															}
														}
													}
												}
												else
												{
													parameters.Add(tcParam);
												}
											}
										}

									}
									else
									{
										parameters.Add(reductionParam);
									}


								}
							}
							else
							{
								// The service class is still unresolved after the replacement
								// attempt, so its parameter is computed again from the unchanged
								// state and returned as the only entry.
								var scParameter = FindServiceClassParameter(product, tariffId, possibleTariffVersion, parameters);
								parameters.Add(scParameter);
							}
						}
					}
					else
					{
						parameters.Add(serviceClassParam);
					}

				}
				else
				{
					parameters.Add(gattungsParam);
				}
			}
			else
			{
				parameters.Add(priceLevelParameter);
			}

			return parameters;
		}

		#endregion
		/// <summary>
		/// Matches the state's price level against the price levels read for the mobile application
		/// type. Text resources are resolved with tariffId only when _coreApp.PossibleTariffIds has
		/// an entry, and with null otherwise.
		/// </summary>
		private PriceLevelParameter FindPriceLevelParameter(ProductRefState product, string tariffId, string possibleTariffVersion, List<ParameterValueApp> currentPossibleParameters)
		{
			var priceLevelIdent = product?.PriceLevelId;

			var resource = _pricedProductRefTypeReadService.ReadPriceLevels(
				applicationType: TicketShopSalesType.APPLICATIONTYPE_MOBILE.Id,
				tariffId: tariffId,
				tariffVersion: possibleTariffVersion).FirstOrDefault(pl => priceLevelIdent == pl.Id);

			if (resource != null)
			{
				var title = _commonProductPresentationUtil.GetTextResource(_coreApp, resource.Title.Value, _coreApp.PossibleTariffIds.Any() ? tariffId : null);

				string explanation = null;
				// The explanation is resolved to a string and set only when it is non-empty. A
				// missing description entry or resource leaves Explanation unset.
				var txtElement = resource.TextElements.NamedRessource.FirstOrDefault(te => te.Name == NamedRessourceName.description);

				if (txtElement != null)
				{
					var exp = _commonProductPresentationUtil.GetTextResource(_coreApp, txtElement.Res.Value, _coreApp.PossibleTariffIds.Any() ? tariffId : null);

					if (exp != null)
					{
						explanation = _resourcesCacheService.GetTariffResString(exp);
					}
				}

				Ralranor.App.Core.Contracts.UserInterface.Style.IImage icon = null;

				if (_commonProductPresentationUtil.GetImageEnum(resource.Images?.NamedRessource?.FirstOrDefault(ie => ie.Name == NamedRessourceName.image)?.Res.Value, out IImage priceLevelIcon))
				{
					icon = priceLevelIcon;
				}

				var priceLevelParameter = new PriceLevelParameter(resource.Id, _resourcesCacheService.GetTariffResString(title));
				if (!string.IsNullOrEmpty(explanation)) priceLevelParameter.Explanation = explanation;
				if (icon != null) priceLevelParameter.PriceLevelIcon = icon;
				else if (standardIcon != null) priceLevelParameter.PriceLevelIcon = standardIcon;

				return priceLevelParameter;
			}

			return null;
		}
		#region FindAllTypeParameters

		/// <summary>
		/// Has three outcomes. Without an Abo on the priced product, the Gattung resource read for
		/// _coreApp.ApplicationType, not the mobile constant used elsewhere, supplies the title,
		/// explanation and icon. Without that resource either, the raw ID becomes the title and
		/// standardIcon the icon. With an Abo, the resource is optional and the icon can be derived
		/// from the Abo's price source or its GT value.
		/// </summary>
		public GattungsParameter FindGattungsParameter(ProductRefState product, string tariffId, string possibleTariffVersion, List<ParameterValueApp> currentPossibleParameters)
		{
			string gattungIdent = product?.GattungId;
			// A null product and a product with a null Abo both lead into the resource branch
			// below.
			var gattungsProduct = _pricedProductService.GetProduct(tariffId, possibleTariffVersion, null, gattungIdent);
			Gattung gattung = null;
			if (gattungsProduct is { })
			{
				gattung = gattungsProduct?.Abo;
			}
			if (gattung == null)
			{
				var gattungRes = _pricedProductRefTypeReadService.ReadGattungen(_coreApp.ApplicationType, tariffId, possibleTariffVersion)?.FirstOrDefault(pl => pl.Id == gattungIdent);

				if (gattungRes != null)
				{
					var gattungsTitle = _commonProductPresentationUtil.GetTextResource(_coreApp, gattungRes.Title.Value, tariffId);
					string gattungsExplanation = null;
					var explanationGat = _commonProductPresentationUtil.GetTextResource(_coreApp, gattungRes.TextElements.NamedRessource.FirstOrDefault(te => te.Name == NamedRessourceName.description)?.Res.Value, tariffId);
					if (explanationGat != null)
					{
						gattungsExplanation = _resourcesCacheService.GetTariffResString(explanationGat);
					}
					var gattungsPrice = GetPriceFromPricedProducts(currentPossibleParameters, possibleTariffVersion, product.PriceLevelId, gattungsProduct?.Pv, gattungsProduct?.IdentExternal, "10");

					IImage gattungsIcon = null;
					IImage gattungsImage;
					if (_commonProductPresentationUtil.GetImageEnum(gattungRes.Images?.NamedRessource?.FirstOrDefault(ie => ie.Name == NamedRessourceName.image)?.Res.Value, out gattungsImage))
					{
						gattungsIcon = gattungsImage;
					}

					var gattungsParam = new GattungsParameter(gattungRes.Id, _resourcesCacheService.GetTariffResString(gattungsTitle));
					if (!string.IsNullOrEmpty(gattungsExplanation)) gattungsParam.Explanation = gattungsExplanation;
					if (gattungsIcon != null) gattungsParam.GattungIcon = gattungsIcon;
					else if (standardIcon != null) gattungsParam.GattungIcon = standardIcon;

					return gattungsParam;
				}
				else
				{
					// With neither an Abo nor a resource, the state's Gattung ID becomes the title
					// text, passed to GetTariffResString with false. The parameter ID prefers the
					// found product's IdentExternal.
					var gattungsTitle = gattungIdent;
					string gattungsExplanation = null;

					Ralranor.App.Core.Contracts.UserInterface.Style.IImage gattungsIcon = standardIcon;

					var gattungsParam = new GattungsParameter(gattungsProduct?.IdentExternal ?? gattungIdent, _resourcesCacheService.GetTariffResString(gattungsTitle, false));
					if (!string.IsNullOrEmpty(gattungsExplanation)) gattungsParam.Explanation = gattungsExplanation;
					if (gattungsIcon != null) gattungsParam.GattungIcon = gattungsIcon;
					else if (standardIcon != null) gattungsParam.GattungIcon = standardIcon;

					return gattungsParam;
				}
			}

			if (gattung != null)
			{
				var gattungsRess = _pricedProductRefTypeReadService.ReadGattungen(_coreApp.ApplicationType, tariffId, possibleTariffVersion)?.FirstOrDefault(pl => pl.Id == gattungIdent);

				// In this branch the resource may be missing, and the title is then looked up with
				// a null key. If that yields null, the raw Gattung ID is used when the parameter
				// is built below.
				var gattungsTitle = _commonProductPresentationUtil.GetTextResource(_coreApp, gattungsRess?.Title.Value, tariffId);
				string gattungsExplanation = null;

				var gattungsPrice = GetPriceFromPricedProducts(currentPossibleParameters, possibleTariffVersion, product.PriceLevelId, gattungsProduct?.Pv, gattungsProduct?.IdentExternal, gattung.PriceData?.GrossPrice);

				var resource = _commonProductPresentationUtil.GetTextResource(_coreApp, gattungsRess?.TextElements.NamedRessource?.FirstOrDefault(te => te.Name == NamedRessourceName.description)?.Res.Value, tariffId);
				if (resource != null)
				{
					gattungsExplanation = _resourcesCacheService.GetTariffResString(resource, true);
				}

				Ralranor.App.Core.Contracts.UserInterface.Style.IImage gattungsIcon = null;

				// An image entry from the resource takes precedence. Only without one is an image
				// key derived from the Abo.
				var imageEnum = gattungsRess?.Images?.NamedRessource?.FirstOrDefault(ie => ie.Name == NamedRessourceName.image)?.Res.Value;
				if (imageEnum == null)
				{

					// Compared case-insensitively. A missing PriceData counts as no match.
					if (string.Compare(gattung.PriceData?.Source.Value, "TARIFFSERVER", true) == 0)
					{
						// A price source of TARIFFSERVER takes precedence over every GT mapping
						// below.
						imageEnum = "ABO";
					}
					else
					{
						// GT_METRO and GT_METRO_2 both map to METRO. An unlisted value leaves
						// imageEnum null, and it is passed to GetImageEnum as it is.
						switch (gattung.GT.Value)
						{
							case "GT_METRO":
								imageEnum = "METRO";
								break;
							case "GT_METRO_2":
								imageEnum = "METRO";
								break;
							case "GT_ZONALTICKET":
								imageEnum = "ZONALTICKET";
								break;
							case "GT_DAYTICKET":
								imageEnum = "DAYTICKET";
								break;
							case "GT_DAYTICKET_GROUP":
								imageEnum = "DAYTICKETGROUP";
								break;
							case "GT_SHORTTRIP":
								imageEnum = "SHORTTRIP_TICKET";
								break;
							case "GT_DAYTRIP":
								imageEnum = "DAYTRIP_TICKET";
								break;
							case "GT_BOAT_DAYTRIP_TICKET":
								imageEnum = "BOAT_DAYTRIP_TICKET";
								break;
							default:
								break;
						}

					}
				}

				IImage gattungsImage;
				if (_commonProductPresentationUtil.GetImageEnum(imageEnum, out gattungsImage))
				{
					gattungsIcon = gattungsImage;
				}

				// The ID comes from the Abo, not from the state. A null title falls back to the
				// raw Gattung ID with false as the second argument, as in the branch without a
				// resource.
				var gattungsParam = new GattungsParameter(gattung.Id, gattungsTitle != null ? _resourcesCacheService.GetTariffResString(gattungsTitle) : _resourcesCacheService.GetTariffResString(gattungIdent, false));
				// This assignment has no condition, so a missing description sets Explanation to
				// null here, while the other branches skip the assignment.
				gattungsParam.Explanation = gattungsExplanation;
				if (gattungsIcon != null) gattungsParam.GattungIcon = gattungsIcon;
				else if (standardIcon != null) gattungsParam.GattungIcon = standardIcon;

				return gattungsParam;
			}

			return null;
		}


		/// <summary>
		/// Prefers the service classes that a matching priced product offers. The first product for
		/// the state's Gattung and tariff whose price level is empty, equals the state's, or is in
		/// matchingPriceLevels together with it supplies its authority's journey parts. Without
		/// such a product, the list from the read service is used. An authority that is null gives
		/// no list, and the method returns null.
		/// </summary>
		public ServiceClassParameter FindServiceClassParameter(List<string> matchingPriceLevels, string tariffId, string possibleTariffVersion, ProductRefState product, List<ParameterValueApp> possibleParameters)
		{
			var pricedProduct = _pricedProductService.FilterProduct(p => p.IdentExternal == product?.GattungId && p.Pv == tariffId && (string.IsNullOrWhiteSpace(p.Price.PriceLevelIdent) || p.Price.PriceLevelIdent == product?.PriceLevelId || (matchingPriceLevels.Contains(product?.PriceLevelId) && matchingPriceLevels.Contains(p.Price.PriceLevelIdent)))).FirstOrDefault();
			List<ServiceClass> serviceClasses;
			if (pricedProduct == null)
			{
				serviceClasses = _pricedProductRefTypeReadService.ReadServiceClasses(tariffId, possibleTariffVersion, TicketShopSalesType.APPLICATIONTYPE_MOBILE.Id, false);
			}
			else
			{
				var authority = _pricedProductService.FindAuthority(pricedProduct);
				serviceClasses = authority?.Journey.Part.ToList();
			}

			var sc = serviceClasses?.FirstOrDefault(sc => product?.ServiceClassId == sc.Id);
			if (sc != null)
			{
				var scTitle = _commonProductPresentationUtil.GetTextResource(_coreApp, sc.Title.Value, tariffId);
				string scExplanation = null;
				ITextResource resource = _commonProductPresentationUtil.GetTextResource(_coreApp, sc.TextElements?.NamedRessource?.FirstOrDefault(te => te.Name == NamedRessourceName.description)?.Res.Value, tariffId);
				if (resource != null)
				{
					// Resolved to a string with true as the second argument, instead of being kept
					// as a text resource.
					scExplanation = _resourcesCacheService.GetTariffResString(resource, true);
				}

				var scImageRes = sc.Images?.NamedRessource?.FirstOrDefault(ie => ie.Name == NamedRessourceName.image);

				// With no image entry, the description key picks a fallback image:
				// RES_SERVICECLASS_2 gives CLASS2 and RES_SERVICECLASS_1 gives CLASS1. Any other
				// key leaves scImageRes null, so standardIcon applies.
				if (scImageRes == null && resource != null)
				{
					if (resource.Value == "RES_SERVICECLASS_2")
					{
						scImageRes = new RessourceMapTypeNamedRessource
						{

							Name = NamedRessourceName.image,
							Res = new Rv
							{
								Value = "CLASS2"
							}
						};
					}

					if (resource.Value == "RES_SERVICECLASS_1")
					{
						scImageRes = new RessourceMapTypeNamedRessource
						{

							Name = NamedRessourceName.image,
							Res = new Rv
							{
								Value = "CLASS1"
							}
						};
					}
				}


				Ralranor.App.Core.Contracts.UserInterface.Style.IImage scIcon = null;
				IImage scImage;

				if (_commonProductPresentationUtil.GetImageEnum(scImageRes?.Res?.Value, out scImage))
				{
					scIcon = scImage;
				}

				var serviceClass = new ServiceClassParameter(sc.Id, _resourcesCacheService.GetTariffResString(scTitle));
				if (scExplanation != null) serviceClass.Explanation = scExplanation;
				if (scIcon != null) serviceClass.ServiceClassIcon = scIcon;
				else if (standardIcon != null) serviceClass.ServiceClassIcon = standardIcon;

				return serviceClass;
			}

			return null;
		}


		/// <summary>
		/// Returns the position of gattungId in gattungen after sorting by a rank key, or -1 when
		/// no priced product of the tariff has that Gattung. An ID missing from gattungen is first
		/// replaced through _priceLevelMap, and the matching candidate is then found through the
		/// price level of the product selected for it.
		/// </summary>
		private int IndexOfGattung(string gattungId, string priceLevelId, List<ParameterValueApp> gattungen, List<string> matchingPriceLevels, string tariffId, string possibleTariffVersion)
		{
			// All products of the tariff are read once, and the three searches below filter them
			// with looser conditions in turn. Each search takes the lowest PriceLevelIdent in
			// default order.
			var allProducts = _pricedProductService.FilterProduct(p => p.Pv == tariffId);

			var found = gattungen.FirstOrDefault(p => p.Id == gattungId);

			if (found == null)
			{
				gattungId = _priceLevelMap.FindReplacementGattung(gattungId, tariffId, possibleTariffVersion);
			}

			// First choice: the exact price level or one in matchingPriceLevels. The second choice
			// also accepts an empty price level, and the third ignores the price level entirely.
			var selectedProduct = allProducts.Where(product =>
										product.IdentExternal == gattungId &&
										product.Pv == tariffId && (
										product.Price.PriceLevelIdent == priceLevelId ||
										matchingPriceLevels.Contains(product.Price.PriceLevelIdent))
									)
									.OrderBy(p => p.Price.PriceLevelIdent)
									.FirstOrDefault();

			if (selectedProduct == null)
			{
				selectedProduct = allProducts.Where(product =>
										product.IdentExternal == gattungId &&
										product.Pv == tariffId &&
										(string.IsNullOrWhiteSpace(product.Price.PriceLevelIdent) || product.Price.PriceLevelIdent == priceLevelId)
									)
									.OrderBy(p => p.Price.PriceLevelIdent)
									.FirstOrDefault();
			}

			if (selectedProduct == null)
			{
				selectedProduct = allProducts.Where(product =>
										product.IdentExternal == gattungId &&
										product.Pv == tariffId
									)
									.OrderBy(p => p.Price.PriceLevelIdent)
									.FirstOrDefault();
			}

			if (selectedProduct == null)
			{
				return -1;
			}

			if (found == null)
			{
				// For a replaced Gattung, found becomes the candidate whose ID equals the Id that
				// CurrentPriceLevel returns for the selected product's price level. It stays null
				// when there is no such candidate.
				var aus = CurrentPriceLevel(selectedProduct.Price.PriceLevelIdent, tariffId, possibleTariffVersion);
				if (aus != null)
				{
					found = gattungen.FirstOrDefault(p => p.Id == aus.Id);
				}
			}

			var serviceClasses = ReadServiceClasses(tariffId, possibleTariffVersion, TicketShopSalesType.APPLICATIONTYPE_MOBILE.Id, false);
			// Sort keys, lowest first: -1 for a candidate with no product at the given or an empty
			// price level, then 10 for a non-null Special, 20 for GT_METRO, 21 for GT_METRO_2, 40
			// for GT_SHORTTRIP or GT_DAYTRIP, 50 for GT_ZONALTICKET, 60 for GT_DAYTICKET and 70
			// for GT_DAYTICKET_GROUP. OrderBy is stable, so equal keys keep list order. Example:
			// Day (GT_DAYTICKET), Metro (GT_METRO) and a Gattung without products get 60, 20 and
			// -1, and sort as that Gattung, Metro, Day.
			var sortedByPrice = gattungen.OrderBy(g =>
			{
				if (!FilterProduct(p => g.Id == p.IdentExternal && (string.IsNullOrWhiteSpace(p.Price.PriceLevelIdent) || p.Price.PriceLevelIdent == priceLevelId) && (p.Price.PriceLevelIdent == p.Price.PriceLevelIdent || matchingPriceLevels.Contains(p.Price.PriceLevelIdent))).Any()) 
				{ 
					return -1; 
				}

				// Candidates that pass the product check are cast to the PurchaseConfiguration
				// Gattung model. A candidate of any other type throws InvalidCastException.
				if (((Module.VasWebApi.Models.PurchaseConfiguration.Gattung)g).Special != null) 
				{ 
					return 10; 
				}

				if (string.Equals(((Module.VasWebApi.Models.PurchaseConfiguration.Gattung)g).GT.Value, "GT_METRO")) 
				{ 
					return 20; 
				}

				if (((Module.VasWebApi.Models.PurchaseConfiguration.Gattung)g).GT.Value == "GT_METRO_2") 
				{ 
					return 21; 
				}

				if (((Module.VasWebApi.Models.PurchaseConfiguration.Gattung)g).GT.Value == "GT_SHORTTRIP" || ((Module.VasWebApi.Models.PurchaseConfiguration.Gattung)g).GT.Value == "GT_DAYTRIP") 
				{ 
					return 40; 
				}

				if (((Module.VasWebApi.Models.PurchaseConfiguration.Gattung)g).GT.Value == "GT_ZONALTICKET") 
				{ 
					return 50; 
				}

				if (((Module.VasWebApi.Models.PurchaseConfiguration.Gattung)g).GT.Value == "GT_DAYTICKET") 
				{ 
					return 60; 
				}

				if (((Module.VasWebApi.Models.PurchaseConfiguration.Gattung)g).GT.Value == "GT_DAYTICKET_GROUP") 
				{ 
					return 70; 
				}

				// The last two keys depend on selectedProduct, not on g, so all remaining
				// candidates get the same key: 99999 when the first journey part of the product's
				// authority is a service class read for the mobile type, and 99998 otherwise.
				var authority = _pricedProductService.FindAuthority(selectedProduct);
				if (authority?.Journey.Part.Length > 0)
				{
					if (serviceClasses.Any(sc => sc.Id == authority.Journey.Part[0].Id))
					{
						return 99999;
					}
				}
				return 99998;
			});

			// Falls back to the first input element when nothing was found. An empty list
			// gives -1.
			int gattungIndex = sortedByPrice.ToList().IndexOf(found ?? gattungen.FirstOrDefault());

			return gattungIndex;
		}


		/// <summary>
		/// Returns 0.1 when gattungId has no rank (-1). Otherwise it starts from grossPrice parsed
		/// with the current culture, which gives 0 when parsing fails or grossPrice is null. It
		/// then replaces that value with the positive price of a product for the Gattung ranked
		/// directly after the current one, when both exist.
		/// </summary>
		private double GetPriceFromPricedProducts(List<ParameterValueApp> currentPossibleParameters, string tariffId, string priceLevel, string pv, string gattungId, string grossPrice)
		{
			var price = 0.1;
			// Each IndexOfGattung call filters all products of the tariff. The loop below calls it
			// again for each candidate, and the lookup for the next rank calls it once more for
			// each candidate.
			var currentIndex = IndexOfGattung(gattungId, priceLevel, currentPossibleParameters, MatchingPriceLevels(priceLevel, tariffId, pv), tariffId, pv);
			if (currentIndex != -1)
			{
				using (var e = currentPossibleParameters.ToList().GetEnumerator())
				{
					double.TryParse(grossPrice, out price);
					// The loop stops at the first candidate that shares the current rank. When no
					// candidate does, the parsed gross price is returned.
					while (e.MoveNext())
					{
						var nextIndex = IndexOfGattung(e.Current.Id, priceLevel, currentPossibleParameters, MatchingPriceLevels(priceLevel, tariffId, pv), tariffId, pv);
						if (nextIndex == currentIndex)
						{
							// Reads the parameter whose rank index follows the current one. When
							// there is none, the parsed price is kept.
							var nextParameter = currentPossibleParameters.FirstOrDefault(c => IndexOfGattung(c.Id, priceLevel, currentPossibleParameters, MatchingPriceLevels(priceLevel, tariffId, pv), tariffId, pv) == nextIndex + 1);
							if (nextParameter == null)
							{
								break;
							}

							var matchingPriceLevels = _priceLevelMap.MatchingPriceLevels(priceLevel, tariffId, pv);
							// The next Gattung's product must match on IdentExternal and have an
							// empty price level, the given one, or one in the matching set
							// together with it. A zero or missing price keeps the parsed value.
							var nextPricedProduct = AllProducts(tariffId).FirstOrDefault(p => p.IdentExternal == nextParameter.Id && (string.IsNullOrWhiteSpace(p.Price.PriceLevelIdent) || p.Price.PriceLevelIdent == priceLevel || (matchingPriceLevels.Contains(priceLevel) && matchingPriceLevels.Contains(p.Price.PriceLevelIdent))));
							if (nextPricedProduct is { } && nextPricedProduct.Price != null && nextPricedProduct.Price.Amount > 0)
							{
								price = (double)nextPricedProduct.Price.Amount;
							}
							break;
						}
					}
				}
			}

			return price;
		}
		#endregion
	}
}
