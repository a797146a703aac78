/*
 * Builds a ProductItem for one tariff, product group, gattung and price level from the purchase
 * configuration held by PurchaseConfigSingleton. If the product cache is not yet built and a
 * tariff point relation is given, the tariff is first rebuilt from that relation. Presentations
 * whose start or end zone has no stations are then pruned. The method picks a priced product,
 * turns its zones, classes, validities and price levels into display objects, and applies the
 * maximum booking validity from the configuration. It then links a matching web API product and
 * fills the parameter view models in the order the product group lists.
 */
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using System.Linq;
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Ticket = Ralranor.App.Module.Ticketing.TicketTypes.Ticket;

namespace Ralranor.App.Common.Services
{
    /// <summary>
    /// <see cref="IProductService" />
    /// </summary>
    /// <seealso cref="Ralranor.App.Module.Ticketing.ProductService.ProductService" />
    /// <seealso cref="Ralranor.App.Module.Ticketing.ProductService.IProductService" />
    public partial class CommonProductService : ProductService, ICommonProductService
    {
        /// <summary>
        /// tariffPointRelation is only used while the product cache is not built definitively.
        /// webApiProducts may be null, in which case no PricedProduct is attached to the result.
        /// </summary>
        public async Task<ProductItem> ComposeProduct(
            string tariffId,
            DateTime tariffVersion,
            string productGroupId,
            string gattungId,
            string priceLevelId,
            System.Collections.Generic.IEnumerable<Ralranor.App.Module.VasWebApi.Models.ProductSearch.PricedProduct> webApiProducts,
            TariffPointRelationDomainModel tariffPointRelation)
        {
            // The relation-based rebuild and pruning below run only when this is false and a
            // relation is passed. Otherwise the tariff is used exactly as the configuration
            // returns it.
            bool productCacheBuilt = TariffPointRelationAssembler.ProductCacheBuiltDefinitivly();
            var tariff = PurchaseConfigSingleton.GetTariffByProductId(tariffId, tariffVersion);
            if (!productCacheBuilt && tariffPointRelation != null)
            {
                // The rebuilt tariff replaces the configured one for the rest of the method, so
                // every lookup below sees the pruned presentation list.
                tariff = TariffPointRelationAssembler.DomainToModel(tariff, tariffPointRelation);

                //if no startzone or destzone avalibale in relation to pp, remove it
                var productPresentationTariffs = tariff.ProductPresentationTariffList.ToList();
                var tariffRemoved = productPresentationTariffs.RemoveAll(pp =>
                    (pp.Ident.StartStation == null
                        ? TariffZoneService.GetTariffZoneByDto(pp.Ident.StartZone).Result.AssignedStations.Count()
                        : 1) == 0 ||
                    (pp.Ident.EndStation == null
                        ? TariffZoneService.GetTariffZoneByDto(pp.Ident.DestZone).Result.AssignedStations.Count()
                        : 1) == 0);
                tariff.ProductPresentationTariffList = productPresentationTariffs;
                // A product presentation is removed when its start or end has no station and the
                // zone given for it has no assigned stations. A set station counts as one station,
                // so its zone is never looked up. The zone lookups block on .Result inside the
                // predicate.
                if (tariffRemoved > 0)
                {
                    // tariffRemoved is the count returned by RemoveAll, so the message reports how
                    // many presentations were dropped, not which ones.
                    var message =
                        $"Removed {tariffRemoved} products. They could not be assigned to pricing data because they have no tariff zone assigned:";
                    LogService.LogInfo(message);
                }
                else
                {
                    LogService.LogInfo(
                        "No products to remove. All could be assigned to pricing data since all have at least one tariff zone assigned");
                }
            }
            // Only the first version entry is used. Its date drives every later configuration
            // lookup, and First throws InvalidOperationException if the list is empty.
            var tariffVersionDate = tariff.TariffVersionList.First().TariffVersion;
            // First throws InvalidOperationException when no presentation, or after pruning no
            // remaining presentation, belongs to productGroupId.
            var ppTariff = tariff.ProductPresentationTariffList.First(x => x.Ident.ProductGroup == productGroupId);

            var productGroup = ppTariff
                .ProductGroupList.First(x => x.Id == productGroupId);

            // The price level is looked up for the requested priceLevelId, even when the product
            // found below falls back to price level "1". Its StartZoneList and DestZoneList names
            // pick the zone lists further down.
            var currentlyAssignedPriceLevel = PurchaseConfigSingleton.GetPriceLevelById(priceLevelId, tariffVersionDate);

            var product = ppTariff
                .ProductList.FirstOrDefault(
                    p =>
                        p.GattungId == gattungId &&
                        p.PriceLevelId == priceLevelId
                ); //specific products

            // Fallback to the product priced at level "1". For example, if gattungId "E" with
            // priceLevelId "3" has no product but "E" with "1" does, that product is used.
            if (product == default(PricedProductRefType))
            {
                product = ppTariff
                    .ProductList.FirstOrDefault(
                        p =>
                            p.GattungId == gattungId &&
                            p.PriceLevelId == "1"
                    ); //products to default pricelevel
            }

            // Reached only when neither the requested level nor level "1" has a product for this
            // gattung.
            if (product == default(PricedProductRefType))
            {
                throw new global::System.Exception($"no priced product found for tariff {tariff.Ident}, productGroup '{productGroupId}', gattung '{gattungId}', price-level '{priceLevelId}'");
            }

            // These stay null unless the product is a VariablePricedProductRefType, which makes
            // the checks further down fall back to the named zone lists.
            TariffZoneType startTariffZone = default(TariffZoneType);
            TariffZoneType destinationTariffZone = default(TariffZoneType);

            if (product is VariablePricedProductRefType variableProduct)
            {
                // Each iteration overwrites startTariffZone, so the last zone in the list wins. An
                // empty list leaves it null.
                foreach (var tariffZone in PurchaseConfigSingleton.GetTariffZoneById(variableProduct.StartZoneId, tariffVersionDate).TariffZoneList)
                {
                    startTariffZone = new TariffZoneType
                    {
                        Id = tariffZone.Id,
                        Name = tariffZone.Name,
                        AssignedStations = tariffZone.AssignedStations
                    };
                }

                foreach (var tariffZone in PurchaseConfigSingleton.GetTariffZoneById(variableProduct.DestinationZoneId, tariffVersionDate).TariffZoneList)
                {
                    destinationTariffZone = new TariffZoneType
                    {
                        Id = tariffZone.Id,
                        Name = tariffZone.Name,
                        AssignedStations = tariffZone.AssignedStations
                    };
                }
            }

            // Each id comes from the product itself and falls back to the presentation tariff's
            // default when the product's own value is null.
            string tariffClassId = product.TariffClassId ?? ppTariff.TariffClass;
            string serviceClassId = product.ServiceClassId ?? ppTariff.ServiceClass;
            string reductionTypeId = product.ReductionTypeId ?? ppTariff.ReductionType;
            string validityId = product.ValidityId ?? ppTariff.Validity;

            // Every presentation zone is mapped and tagged with Pv set to the presentation tariff
            // id. Start and destination selections below are found in this list by Ident.
            var tariffZones = ppTariff.TariffZonesList.Select(z => new TariffZone
            {
                Ident = z.Id,
                Name = z.Name,
                Pv = ppTariff.Id,
                AssignedStations = z.AssignedStations.ToList()
            }).ToList();

            // Vias with a null Id are dropped here. Vias with an empty Id stay in this list but
            // are skipped when the via view model is filled.
            var vias = ppTariff.ViaList.Where(x => x.Id != null)?.Select(z => new Via()
            {
                Ident = z.Id,
                Name = z.Name
            }).ToList();

            TariffZone startZone = null;
            // Non-variable products reach the else branch. It throws if no zone list has the name
            // given by the current price level's StartZoneList, and yields null if that list is
            // empty.
            if (startTariffZone != null)
            {
                startZone = new TariffZone
                {
                    Ident = startTariffZone.Id,
                    Name = startTariffZone.Name,
                    AssignedStations = startTariffZone.AssignedStations.ToList()
                };
            }
            else if (ppTariff.ProductPresentationTariffZonesLists.Any())
            {
                var startZonelist = ppTariff.ProductPresentationTariffZonesLists.First(x => x.Name == currentlyAssignedPriceLevel.StartZoneList);
                startZone = startZonelist
                    .TariffZoneList.Select(z => new TariffZone
                    {
                        Ident = z.Id,
                        Name = z.Name,
                        Pv = ppTariff.Id,
                        AssignedStations = z.AssignedStations.ToList()
                    }).FirstOrDefault();
            }

            // Mirrors the start zone resolution, using the price level's DestZoneList name for the
            // named-list fallback.
            TariffZone destZone = null;
            if (destinationTariffZone != null)
            {
                destZone = new TariffZone
                {
                    Ident = destinationTariffZone.Id,
                    Name = destinationTariffZone.Name,
                    AssignedStations = destinationTariffZone.AssignedStations.ToList()
                };
            }
            else if (ppTariff.ProductPresentationTariffZonesLists.Any())
            {
                var destZonelist = ppTariff.ProductPresentationTariffZonesLists.First(x => x.Name == currentlyAssignedPriceLevel.DestZoneList);
                destZone = destZonelist
                    .TariffZoneList.Select(z => new TariffZone
                    {
                        Ident = z.Id,
                        Name = z.Name,
                        Pv = ppTariff.Id,
                        AssignedStations = z.AssignedStations.ToList()
                    }).FirstOrDefault();
            }

            // int.Parse throws FormatException if a duration string is not a whole number.
            // ValidityType below keeps Duration as the raw string.
            var validities = ppTariff.ProductPresentationValidities.Where(x => x.Id != null).Select(z => new Validity
            {
                Ident = z.Id,
                Name = z.Name,
                Duration = int.Parse(z.Duration),
                Infinite = z.Infinite,
                Condition = z.Condition

            }).ToList();

            var priceLevels = ppTariff.ProductPresentationPriceLevels.Select(z => new PriceLevel
            {
                Ident = z.Id,
                Name = z.Name
            }).ToList();

            var gattungen = ppTariff.ProductPresentationGattungen.Select(z => new Gattung
            {
                Ident = z.Id,
                Name = z.Name,
            }).ToList();

            var serviceClasses = ppTariff.ProductPresentationServiceClasses.Select(z => new ServiceClass
            {
                Ident = z.Id,
                Name = z.Name,
                Sector = z.Sector
            }).ToList();

            var tariffClasses = ppTariff.ProductPresentationTariffClasses.Where(x => x.Id != null).Select(z => new TariffClass
            {
                Ident = z.Id,
                Name = z.Name
            }).ToList();

            var reductionTypes = ppTariff.ProductPresentationReductionTypes.Select(z => new ReductionType
            {
                Ident = z.Id,
                Name = z.Name

            }).ToList();

            // validityId is the product value or the presentation default. If no validity has that
            // id, val is null.
            ValidityType val = ppTariff.ProductPresentationValidities.Where(x => x.Id == validityId)
                .Select(z => new ValidityType
                {
                    Id = z.Id,
                    Name = z.Name,
                    Duration = z.Duration,
                    Infinite = z.Infinite,
                    Condition = z.Condition
                })
                .FirstOrDefault();

            //check if the product is a return journey so you have to assign the return validity
            if (gattungId.Contains("R"))
            {
                // For gattung ids containing "R", the product's ReturnValidityId replaces the
                // previous pick. val becomes null if no validity has that id.
                val = ppTariff.ProductPresentationValidities.Where(x => x.Id == product.ReturnValidityId)
                    .Select(z => new ValidityType
                    {
                        Id = z.Id,
                        Name = z.Name,
                        Duration = z.Duration,
                        Infinite = z.Infinite,
                        Condition = z.Condition
                    })
                    .FirstOrDefault();
            }

            // Each selected value is matched by Ident with FirstOrDefault, so an id without a
            // match leaves that property null rather than failing.
            var resultProduct = new ProductItem
            {
                Gattung = gattungen
                    .FirstOrDefault(gatt => gatt.Ident == gattungId),
                PriceLevel = priceLevels.FirstOrDefault(pl => pl.Ident == priceLevelId),

                StartParameter = new StartParameter
                {
                    TariffZone = tariffZones.FirstOrDefault(z => z.Ident == startZone?.Ident),
                    AvailableTariffZones = startZone?.AssignedStations?.Count > 0 ? tariffZones : new System.Collections.Generic.List<TariffZone>(),
                    SelectedTariffZone = tariffZones.FirstOrDefault(z => z.Ident == startZone?.Ident),

                    AvailableVia = vias,
                },
                DestParameter = new DestParameter
                {
                    TariffZone = tariffZones.FirstOrDefault(z => z.Ident == destZone?.Ident),
                    AvailableTariffZones = destZone?.AssignedStations?.Count > 0 ? tariffZones : new System.Collections.Generic.List<TariffZone>(),
                    SelectedTariffZone = tariffZones.FirstOrDefault(z => z.Ident == destZone?.Ident)
                },
                AvailableValidity = validities,
                Validity = validities.FirstOrDefault(gatt => gatt.Ident == validityId),

                ServiceClass = serviceClasses
                    .FirstOrDefault(gatt => gatt.Ident == serviceClassId),

                TicketHolder = new Module.Ticketing.ProductParameter.TicketHolder.TicketHolder
                {
                    AvailableTariffClasses = tariffClasses,
                    TariffClass = tariffClasses.FirstOrDefault(gatt => gatt.Ident == tariffClassId),
                },

                AvailableReductionTypes = reductionTypes,
                ReductionType = reductionTypes.FirstOrDefault(pl => pl.Ident == reductionTypeId),

                BookingMode = "0",
            };

            // GetMaxValidity receives the product's own class, service and reduction ids, not the
            // presentation defaults used as fallbacks above.
            BookingValidityControl maxVal;
             if (product != default(PricedProductRefType))
            {
                maxVal =
                    PurchaseConfigSingleton.GetMaxValidity(product.Id, product.TariffClassId,
                        product.ServiceClassId, product.ReductionTypeId, tariffVersionDate);

                // ExpiryDate on the result is set only when the configuration flag is on and the
                // maximum validity equals AppConstants.DateTimeMaxExpiryDate.
                if (ModuleConfigurationContainer.GetConfig<TicketingModuleConfiguration>().RuleValidation
                        .ExpiryDateOnLastValidityDay && maxVal.ExpiryDate == AppConstants.DateTimeMaxExpiryDate)
                {
                    resultProduct.ExpiryDate = true;
                }
            }
            else
            {
                maxVal = new BookingValidityControl
                {
                    ExpiryDate = AppConstants.DateTimeMaxExpiryDate,
                    SameDay = false
                };
            }

            //set the max expenditure date of the validity model which was extended by lib.
            if (maxVal.ExpiryDate != AppConstants.DateTimeMaxExpiryDate && ModuleConfigurationContainer
                .GetConfig<TicketingModuleConfiguration>().
                RuleValidation.ExpiryDateOnLastValidityDay)
            {
                // With the flag on, the window passed to Where starts at DateTime.Now and ends at
                // the maximum expiry.
                var myVal = val.Validity.Where(new ValidityType
                {
                    ValidFrom = DateTime.Now,
                    ValidThru = maxVal.ExpiryDate
                });
                if (myVal.Count() > 0) // if it is "GREATER THAN, " the product could not been sold.
                {
                    // The last entry's end is moved to the maximum expiry plus 59 minutes 59
                    // seconds, but only when both fall on the same calendar day. For an expiry at
                    // 23:00 this gives 23:59:59.
                    if (((ValidityType)myVal[myVal.Count() - 1]).ValidThru.Date == maxVal.ExpiryDate.Date)
                        ((ValidityType)myVal[myVal.Count() - 1]).ValidThru = maxVal.ExpiryDate.AddMinutes(59).AddSeconds(59);
                    // Cast throws InvalidCastException if any entry in the result is not a
                    // ValidityType.
                    resultProduct.Validities = myVal.Cast<ValidityType>().ToList();
                }
            }            
            else if (maxVal.ExpiryDate != AppConstants.DateTimeMaxExpiryDate && !ModuleConfigurationContainer
                .GetConfig<TicketingModuleConfiguration>().
                RuleValidation.ExpiryDateOnLastValidityDay)
            {
                // With the flag off, the window starts at AppConstants.DateTimeMinExpiryDate
                // instead of now, and the last entry's end is not adjusted.
                var myVal = val.Validity.Where(new ValidityType
                {
                    ValidFrom = AppConstants.DateTimeMinExpiryDate,
                    ValidThru = maxVal.ExpiryDate
                });
                if (myVal.Count() > 0)
                {
                    resultProduct.Validities = myVal.Cast<ValidityType>().ToList();
                }
            }

            PricedProductRefType assignedProduct = product;

            // This captures the requested price level before the product's own level overwrites
            // resultProduct.PriceLevel below. The PriceLevel view item uses this value, so after a
            // fallback to level "1" the view item still shows the requested level.
            var assignedPriceLevel = resultProduct.PriceLevel;
            //there is a product with no assigned price
            if (product == default(PricedProductRefType))
            {
                var prod = ppTariff
                    .ProductList.FirstOrDefault(
                        p =>
                            p.GattungId == gattungId);

                if (prod != null && prod.PriceLevelId != priceLevelId)
                {
                    assignedPriceLevel = priceLevels.FirstOrDefault(
                        pl => (pl.Ident == priceLevelId));
                }
            }

            // These selections use the product's raw ids without the presentation fallbacks
            // applied earlier. A null id on the product therefore replaces the earlier pick with
            // whatever entry, if any, has a null Ident.
            if (assignedProduct != null)
            {
                resultProduct.Gattung = gattungen
                .FirstOrDefault(
                    gatt => assignedProduct.GattungId == gatt.Ident);

                // After the level "1" fallback, this sets PriceLevel to level "1", while the web
                // API match below still filters on the requested priceLevelId.
                resultProduct.PriceLevel = priceLevels
                    .FirstOrDefault(pl => (pl.Ident == assignedProduct.PriceLevelId));

                resultProduct.ReductionType = reductionTypes
                    .FirstOrDefault(pl => pl.Ident == assignedProduct.ReductionTypeId);

                resultProduct.ServiceClass = serviceClasses
                    .FirstOrDefault(
                        gatt => gatt.Ident == assignedProduct.ServiceClassId);

                resultProduct.Validity = validities
                    .FirstOrDefault(
                        gatt => gatt.Ident == assignedProduct.ValidityId);
            }

            // Only the first web API product whose IdentExternal equals the gattung and whose
            // price level equals the requested level is used, and only its Ident is kept.
            if (webApiProducts != null)
            {
                //share the products from webapi
                var assignedWebApiProducts =
                    webApiProducts.Where(
                        x =>
                            x.IdentExternal == gattungId &&
                            x.Price.PriceLevelIdent == priceLevelId).ToList();
                if (assignedWebApiProducts.Any())
                {
                    var pricedProduct = new Ralranor.App.Module.Ticketing.ProductParameter.PricedProduct.PricedProduct(){WebApiIdent = assignedWebApiProducts[0].Ident};
                    resultProduct.PricedProduct = pricedProduct;
                }
            }

            // The product group's ParameterOrder decides the order in which view model item lists
            // are filled. A value listed twice adds its item twice, and any value not handled here
            // is skipped.
            foreach (var param in productGroup.ParameterOrder)
            {
                switch (param)
                {
                    case ParamOnScreenType.PriceLevel:
                        // This item is added even when no price level matched, in which case Id
                        // and Title are null.
                        resultProduct.ParameterViewModel.PriceLevelViewModel.ItemList.Add(
                            new PriceLevelParameter
                            {
                                Id = assignedPriceLevel?.Ident,
                                Title = assignedPriceLevel?.Name
                            });
                        break;
                    case ParamOnScreenType.StartZone:
                        // Start and destination items are added only when a zone was resolved, and
                        // the title is the enum member's name.
                        if (startZone != null)
                        {
                            resultProduct.ParameterViewModel.StartViewModel.Title = ParamOnScreenType.StartZone.ToString();
                            resultProduct.ParameterViewModel.StartViewModel.ItemList.Add(resultProduct.StartParameter);
                        }
                        break;

                    case ParamOnScreenType.DestinationZone:
                        if (destZone != null)
                        {
                            resultProduct.ParameterViewModel.DestinationViewModel.Title = ParamOnScreenType.DestinationZone.ToString();
                            resultProduct.ParameterViewModel.DestinationViewModel.ItemList.Add(resultProduct.DestParameter);
                        }
                        break;
                    case ParamOnScreenType.Validity:
                        // This uses the validity chosen from the product's ValidityId, not val,
                        // and adds an item with null fields if none matched.
                        resultProduct.ParameterViewModel.ValidityViewModel.ItemList.Add(
                            new ValidityParameter
                            {
                                Id = resultProduct.Validity?.Ident,
                                Title = resultProduct.Validity?.Name
                            });
                        break;
                    case ParamOnScreenType.ServiceClass:
                        var myServiceClass = resultProduct?.ServiceClass;
                        resultProduct.ParameterViewModel.ServiceClassViewModel.ItemList.Add(
                            new ServiceClassParameter
                            {
                                Id = myServiceClass?.Ident,
                                Title = myServiceClass?.Name,
                            });
                        break;
                    case ParamOnScreenType.ReductionType:
                        var myReductionType = resultProduct?.ReductionType;
                        resultProduct.ParameterViewModel.ReductionTypeViewModel.ItemList.Add(
                            new ReductionParameter
                            {
                                Id = myReductionType?.Ident,
                                Title = myReductionType?.Name,
                            });
                        break;
                    case ParamOnScreenType.Gattung:
                        resultProduct.ParameterViewModel.GattungsViewModel.ItemList.Add(
                            new GattungsParameter
                            {
                                Id = resultProduct.Gattung?.Ident,
                                Title = resultProduct.Gattung?.Name
                            }
                        );
                        break;
                    case ParamOnScreenType.ViaPoints:
                        // This walks the raw ViaList rather than the filtered vias list, adding
                        // one item per via with a non-empty Id.
                        if (ppTariff.ViaList != null
                                && ppTariff.ViaList.Count > 0)
                        {
                            foreach (var via in ppTariff.ViaList)
                            {
                                if (!string.IsNullOrEmpty(via.Id))
                                {
                                    resultProduct.ParameterViewModel.ViaViewModel.ItemList.Add(
                                        new ViaParameter()
                                        {
                                            Id = via?.Id,
                                            Title = via?.Name
                                        }
                                    );
                                }
                            }
                        }
                        break;
                    case ParamOnScreenType.TravellerClass:
                        // Unlike the other parameters, the traveller class item is omitted
                        // entirely when no tariff class matched.
                        if (resultProduct.TicketHolder.TariffClass != null)
                        {
                            resultProduct.ParameterViewModel.TariffClassViewModel.ItemList.Add(
                                new TariffClassParameter
                                {
                                    Id = resultProduct.TicketHolder.TariffClass?.Ident,
                                    Title = resultProduct.TicketHolder.TariffClass?.Name
                                });
                        }
                        break;
                    default:
                        continue;
                }
            }

            return resultProduct;
        }
    }
}
