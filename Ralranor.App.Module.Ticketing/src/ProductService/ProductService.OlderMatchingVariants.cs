/*
 * Answers questions about a tariff's products: which option ids occur, which products fit a
 * partial selection, what those products cost, and which gattungen, price levels, tariff classes,
 * service classes, reduction types or validities remain possible when the other choices are fixed.
 * Each public method picks its tariff from ProductPresentation.Tariffs by id and version, using
 * the first tariff when none matches, and then filters that tariff's Products list. Price levels
 * are compared loosely through MatchingPriceLevels, which maps a price level to the price levels
 * of the zones its products use. All methods are lazy iterators or deferred queries, so no work
 * happens until the caller enumerates the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.Payment.VASInvoice.Models;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.PurchaseConfiguration.ResourceProvider;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts.Products;
using Ralranor.App.Module.Ticketing.GroupService;
using Ralranor.App.Module.Ticketing.NewProductParameter;
using Ralranor.App.Module.Ticketing.ProductPresentation;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.Ticketing.ValueObjects.Card;
using Ralranor.App.Module.VasWebApi.Location;
using Ralranor.App.Module.VasWebApi.Product;
using Calendar = Ralranor.App.Module.PurchaseConfiguration.Calendar;

namespace Ralranor.App.Module.Ticketing.ProductService
{
    public partial class ProductService : IProductService
    {
        /// <summary>
        /// Lists the distinct ids of one option kind, chosen by type, among products of the given
        /// gattung and price level, each wrapped with its title and headline resource ids; runs
        /// lazily as an iterator.
        /// </summary>
        public IEnumerable<IProductParameter> GetGroupedParameters(ParamOnScreenTypeType type, string tariffId, DateTime tariffVersion, string gattungsId,
            string priceLevelId)
        {
            // Falls back to the first tariff when no id and version pair matches; First() throws
            // InvalidOperationException if Tariffs is empty.
            var tariff = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version == tariffVersion) ?? ProductPresentation.Tariffs.First();

            // First pass: collect distinct ids in first-seen order, for example products with
            // validities A, B, A give [A, B]; a List with Contains keeps that order.
            var paramIds = new List<string>();
            // Gattung and price level must match exactly here; there is no MatchingPriceLevels
            // widening and no wildcard for blank ids.
            foreach (var pricedProduct in tariff.Products.Where(p => p.GattungId == gattungsId && p.PriceLevelId == priceLevelId))
            {
                switch (type)
                {
                    case ParamOnScreenTypeType.VALIDITY:
                        if (!paramIds.Contains(pricedProduct.ValidityId))
                            paramIds.Add(pricedProduct.ValidityId);
                        break;
                    case ParamOnScreenTypeType.PRICELEVEL:
                        if (!paramIds.Contains(pricedProduct.PriceLevelId))
                            paramIds.Add(pricedProduct.PriceLevelId);
                        break;
                    case ParamOnScreenTypeType.TARIFFCLASS:
                        if (!paramIds.Contains(pricedProduct.TariffClassId))
                            paramIds.Add(pricedProduct.TariffClassId);
                        break;
                    case ParamOnScreenTypeType.GATTUNGEN:
                        if (!paramIds.Contains(pricedProduct.GattungId))
                            paramIds.Add(pricedProduct.GattungId);
                        break;
                    case ParamOnScreenTypeType.SERVICECLASS:
                        if (!paramIds.Contains(pricedProduct.ServiceClassId))
                            paramIds.Add(pricedProduct.ServiceClassId);
                        break;
                    case ParamOnScreenTypeType.REDUCTIONTYPE:
                        if (!paramIds.Contains(pricedProduct.ReductionTypeId))
                            paramIds.Add(pricedProduct.ReductionTypeId);
                        break;
                    // Other option kinds add nothing, so the second loop yields nothing for them.
                    default:
                        break;
                }
            }

            // Second pass: each collected id becomes one parameter object, in the order the ids
            // were collected.
            foreach (var paramId in paramIds)
            {
                switch (type)
                {
                    case ParamOnScreenTypeType.VALIDITY:
                        // The id may have no entry in the tariff's parameter list; the
                        // null-conditional chains then leave both resource ids null and the id is
                        // still yielded.
                        var paramValidity =
                            tariff.Parameters.Validities.FirstOrDefault(v => v.Id == paramId);

                        var validityParam = new ValidityParameter
                        {
                            Id = paramId,
                            TitleResourceId = paramValidity?.Title?.Value.RemoveReferenceChar(),
                            DescriptionResourceId = paramValidity?.TextElements?.NamedRessource?.FirstOrDefault(n => n.Name == TextType.Headline)?.Res?.Value.RemoveReferenceChar()
                        };

                        yield return validityParam;
                        break;
                    case ParamOnScreenTypeType.PRICELEVEL:
                        var paramPriceLevel =
                            tariff.Parameters.PriceLevels.FirstOrDefault(v => v.Id == paramId);

                        var priceLevelParam = new PriceLevelParameter
                        {
                            Id = paramId,
                            TitleResourceId = paramPriceLevel?.Title?.Value.RemoveReferenceChar(),
                            DescriptionResourceId = paramPriceLevel?.TextElements?.NamedRessource?.FirstOrDefault(n => n.Name == TextType.Headline)?.Res?.Value.RemoveReferenceChar()
                        };
                        yield return priceLevelParam;
                        break;
                    case ParamOnScreenTypeType.TARIFFCLASS:
                        var paramTariffClass =
                            tariff.Parameters.TariffClasses.FirstOrDefault(v => v.Id == paramId);

                        var tariffClassParam = new TariffClassParameter
                        {
                            Id = paramId,
                            TitleResourceId = paramTariffClass?.Title?.Value.RemoveReferenceChar(), 
                            DescriptionResourceId = paramTariffClass?.TextElements?.NamedRessource?.FirstOrDefault(n => n.Name == TextType.Headline)?.Res?.Value.RemoveReferenceChar()
                        };
                        yield return tariffClassParam;
                        break;
                    case ParamOnScreenTypeType.GATTUNGEN:
                        var paramGattung =
                            tariff.Parameters.Gattungen.FirstOrDefault(v => v.Id == paramId);

                        var gattungParam = new GattungsParameter
                        {
                            Id = paramId,
                            TitleResourceId = paramGattung?.Title?.Value.RemoveReferenceChar(), 
                            DescriptionResourceId = paramGattung?.TextElements?.NamedRessource?.FirstOrDefault(n => n.Name == TextType.Headline)?.Res?.Value.RemoveReferenceChar()
                        };
                        yield return gattungParam;
                        break;
                    case ParamOnScreenTypeType.SERVICECLASS:
                        var paramServiceClass =
                            tariff.Parameters.ServiceClasses.FirstOrDefault(v => v.Id == paramId);

                        var serviceClassParam = new ServiceClassParameter
                        {
                            Id = paramId,
                            TitleResourceId = paramServiceClass?.Title?.Value.RemoveReferenceChar(), 
                            DescriptionResourceId = paramServiceClass?.TextElements?.NamedRessource?.FirstOrDefault(n => n.Name == TextType.Headline)?.Res?.Value.RemoveReferenceChar()
                        };
                        yield return serviceClassParam;
                        break;
                    case ParamOnScreenTypeType.REDUCTIONTYPE:
                        var paramReductionType =
                            tariff.Parameters.ReductionTypes.FirstOrDefault(v => v.Id == paramId);

                        var reductionParam = new ReductionParameter
                        {
                            Id = paramId,
                            TitleResourceId = paramReductionType?.Title?.Value.RemoveReferenceChar(), 
                            DescriptionResourceId = paramReductionType?.TextElements?.NamedRessource?.FirstOrDefault(n => n.Name == TextType.Headline)?.Res?.Value.RemoveReferenceChar()
                        };
                        yield return reductionParam;
                        break;
                    default:
                        break;
                }
            }
        }

        #region matching variants

        /// <summary>
        /// Yields products that fit productIds, where a blank validity, tariff class, service
        /// class, reduction or price level id matches anything; the gattung id must always match
        /// exactly.
        /// </summary>
        public IEnumerable<IProduct> GetMatchingNotOptionalProducts(string tariffId, DateTime tariffVersion,
            ProductIds productIds)
        {
            var tariff = ProductPresentation.Tariffs
                             .FirstOrDefault(t => t.Id == tariffId && t.Version == tariffVersion)
                         ?? ProductPresentation.Tariffs.First();

            // These queries are deferred and chained, so each filter runs once the caller
            // enumerates.
            var productsSameGattung = tariff.Products.Where(p =>
                p.GattungId == productIds.GattungsId);
            // A product passes on an equal price level, on a blank requested price level, or when
            // its price level is among MatchingPriceLevels of the requested one; the || order
            // means the helper is skipped for blank ids and is called again for every other
            // product tested.
            var productsSameGattungAndPriceLevel = productsSameGattung.Where(p =>
                p.PriceLevelId == productIds.PriceLevelId || string.IsNullOrWhiteSpace(productIds.PriceLevelId) ||
                MatchingPriceLevels(productIds.PriceLevelId, tariffId, tariffVersion).Contains(p.PriceLevelId));
            var productsMatchingAllParameters = productsSameGattungAndPriceLevel.Where(p =>
                (string.IsNullOrWhiteSpace(productIds.ValidityId) || p.ValidityId == productIds.ValidityId) &&
                (string.IsNullOrWhiteSpace(productIds.TariffClassId) ||
                 p.TariffClassId == productIds.TariffClassId) &&
                (string.IsNullOrWhiteSpace(productIds.ServiceClassId) ||
                 p.ServiceClassId == productIds.ServiceClassId) &&
                (string.IsNullOrWhiteSpace(productIds.ReductionId) ||
                 p.ReductionTypeId == productIds.ReductionId));
            foreach (var pricedProduct in productsMatchingAllParameters)
            {
                // TariffId and TariffVersion are the requested values, not those of the fallback
                // tariff, when the fallback was used.
                yield return new Product
                {
                    PriceLevelId = pricedProduct.PriceLevelId,
                    ValidityId = pricedProduct.ValidityId,
                    TariffClassId = pricedProduct.TariffClassId,
                    GattungId = pricedProduct.GattungId,
                    ServiceClassId = pricedProduct.ServiceClassId,
                    ReductionId = pricedProduct.ReductionTypeId,
                    Availability = pricedProduct.Availability,
                    ProductTicketProfiles = pricedProduct.TicketProfiles,
                    TariffId = tariffId,
                    TariffVersion = tariffVersion
                };
            }
        }

        /// <summary>
        /// Widens a price level: takes the products that carry it, finds the tariff zones those
        /// products use, and returns the price levels set on those zones. Example: products with
        /// price level P1 lie in zones Z1 and Z2, Z1 has price level P2 and Z2 has P3, so the
        /// result is [P2, P3].
        /// </summary>
        public IEnumerable<string> MatchingPriceLevels(string priceLevelId, string tariffId, DateTime tariffVersion)
        {
            var tariff = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version == tariffVersion) ?? ProductPresentation.Tariffs.First();

            // Despite the name, this filters by price level, not by gattung.
            var productsSameGattung = tariff.Products.Where(p =>
                p.PriceLevelId == priceLevelId);

            // Keeps tariff zones whose id appears among those products' zone ids; the inner Select
            // runs again for each zone.
            var zones = tariff.Parameters.Zones.Where(t => productsSameGattung.Select(p => p.ZoneId).Contains(t.Id));

            // One entry per matched zone, so two zones with the same price level give that id
            // twice.
            var pricelevelZones = zones.Select(z => z.PriceLevelId);

            // Count() enumerates the deferred chain once here, and the caller enumerates it again.
            if (pricelevelZones.Count() > 0)
            {
                // The returned zone price levels need not include priceLevelId itself, which is
                // why callers also test plain equality.
                return pricelevelZones;
            }

            // With no matching zones the input is returned alone, so equality remains the only
            // match.
            return new string[] { priceLevelId };
        }

        /// <summary>
        /// Yields one price per product from GetMatchingNotOptionalProducts, in the same order,
        /// with the same blank-id wildcards.
        /// </summary>
        public IEnumerable<IProductPrice> GetMatchingProductPrices(string tariffId, DateTime tariffVersion,
            ProductIds productIds)
        {
            var tariff = ProductPresentation.Tariffs
                             .FirstOrDefault(t => t.Id == tariffId && t.Version == tariffVersion)
                         ?? ProductPresentation.Tariffs.First();

            // Each product is paired with the first tariff price whose Id equals the product's
            // ProductId; FirstOrDefault gives null when none does.
            var prices = GetMatchingNotOptionalProducts(tariffId, tariffVersion, productIds).Select(p =>
                tariff.Prices.FirstOrDefault(pr => pr.Id == p.ProductId));

            foreach (var price in prices)
            {
                yield return new ProductPrice
                {
                    Price = price.Price.Price,
                    TariffId = tariffId,
                    TariffVersion = tariffVersion
                };
            }
        }

        /// <summary>
        /// Lists the gattungen still possible when the other five choices are fixed; here
        /// reduction, service class, tariff class and validity ids must match exactly, and a null
        /// or blank id matches only products with that same value.
        /// </summary>
        public IEnumerable<IGattung> GetMatchingGattungen(string tariffId, DateTime tariffVersion, string priceLevelId,
            string tariffClassId,
            string serviceClassId,
            string reductionTypeId,
            string validityId)
        {
            var tariff = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version == tariffVersion) ?? ProductPresentation.Tariffs.First();

            // Price level matches by equality or through MatchingPriceLevels, which is called
            // again for each product tested; the query stays deferred.
            var matchingIds = tariff.Products.Where(p =>
                p.ReductionTypeId == reductionTypeId && p.ServiceClassId == serviceClassId &&
                p.TariffClassId == tariffClassId && p.ValidityId == validityId && (p.PriceLevelId == priceLevelId || MatchingPriceLevels(priceLevelId, tariffId, tariffVersion).Contains(p.PriceLevelId))).Select(p => p.GattungId);

            // Filtering the tariff's gattung list, not the products, yields each gattung at most
            // once and in the list's order, even when many products share it; matchingIds is
            // enumerated anew for every gattung tested.
            var result = tariff.Parameters.Gattungen.Where(g => matchingIds.Contains(g.Id));
            foreach (var gattung in result)
            {
                // Each tariff entry is converted with Gattung.FromValueType.
                yield return Gattung.FromValueType(gattung);
            }
        }

        /// <summary>
        /// Lists the price levels still possible for the fixed gattung, tariff class, service
        /// class, reduction and validity.
        /// </summary>
        public IEnumerable<IPriceLevel> GetMatchingPriceLevels(string tariffId, DateTime tariffVersion, string tariffClassId,
            string gattungId,
            string serviceClassId,
            string reductionTypeId,
            string validityId)
        {
            var tariff = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version == tariffVersion) ?? ProductPresentation.Tariffs.First();

            // Unlike the sibling methods, all five ids must match exactly and no
            // MatchingPriceLevels widening takes place, because the price level is the value being
            // listed.
            var matchingIds = tariff.Products.Where(p =>
                p.ReductionTypeId == reductionTypeId && p.ServiceClassId == serviceClassId &&
                p.TariffClassId == tariffClassId && p.ValidityId == validityId && p.GattungId == gattungId).Select(p => p.PriceLevelId);

            // Each price level from the tariff's list is yielded once, in list order, when any
            // matching product carries it.
            var result = tariff.Parameters.PriceLevels.Where(g => matchingIds.Contains(g.Id));
            foreach (var priceLevel in result)
            {
                yield return PriceLevel.FromValueType(priceLevel);
            }
        }

        /// <summary>
        /// Lists the tariff classes still possible for the fixed price level, gattung, service
        /// class, reduction and validity.
        /// </summary>
        public IEnumerable<ITariffClass> GetMatchingTariffClasses(string tariffId, DateTime tariffVersion, string priceLevelId,
            string gattungId,
            string serviceClassId,
            string reductionTypeId,
            string validityId)
        {
            var tariff = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version == tariffVersion) ?? ProductPresentation.Tariffs.First();

            // Same pattern as GetMatchingGattungen: exact ids, with the price level widened
            // through MatchingPriceLevels.
            var matchingIds = tariff.Products.Where(p =>
                p.ReductionTypeId == reductionTypeId && p.ServiceClassId == serviceClassId &&
                 p.ValidityId == validityId && (p.PriceLevelId == priceLevelId || MatchingPriceLevels(priceLevelId, tariffId, tariffVersion).Contains(p.PriceLevelId)) && p.GattungId == gattungId).Select(p => p.TariffClassId);

            // The tariff's own list fixes order and removes duplicates.
            var result = tariff.Parameters.TariffClasses.Where(g => matchingIds.Contains(g.Id));
            foreach (var tariffClass in result)
            {
                yield return TariffClass.FromValueType(tariffClass);
            }
        }

        /// <summary>
        /// Lists the service classes still possible for the fixed price level, tariff class,
        /// gattung, reduction and validity.
        /// </summary>
        public IEnumerable<IServiceClass> GetMatchingServiceClasses(string tariffId, DateTime tariffVersion,
            string priceLevelId,
            string tariffClassId,
            string gattungId,
            string reductionTypeId,
            string validityId)
        {
            var tariff = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version == tariffVersion) ?? ProductPresentation.Tariffs.First();

            // Exact matches on every id except the price level, which also accepts
            // MatchingPriceLevels results.
            var matchingIds = tariff.Products.Where(p =>
                p.ReductionTypeId == reductionTypeId && p.TariffClassId == tariffClassId &&
                p.ValidityId == validityId && (p.PriceLevelId == priceLevelId || MatchingPriceLevels(priceLevelId, tariffId, tariffVersion).Contains(p.PriceLevelId)) && p.GattungId == gattungId).Select(p => p.ServiceClassId);

            // Yields each service class once, in the tariff's list order.
            var result = tariff.Parameters.ServiceClasses.Where(g => matchingIds.Contains(g.Id));
            foreach (var serviceClass in result)
            {
                yield return ServiceClass.FromValueType(serviceClass);
            }
        }

        /// <summary>
        /// Lists the reduction types still possible for the fixed price level, tariff class,
        /// gattung, service class and validity.
        /// </summary>
        public IEnumerable<IReductionType> GetMatchingReductionTypes(string tariffId, DateTime tariffVersion, string priceLevelId,
            string tariffClassId,
            string gattungId,
            string serviceClassId,
            string validityId)
        {
            var tariff = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version == tariffVersion) ?? ProductPresentation.Tariffs.First();

            // Exact matches on every id except the price level, which also accepts
            // MatchingPriceLevels results.
            var matchingIds = tariff.Products.Where(p =>
                p.ServiceClassId == serviceClassId && p.TariffClassId == tariffClassId &&
                p.ValidityId == validityId && (p.PriceLevelId == priceLevelId || MatchingPriceLevels(priceLevelId, tariffId, tariffVersion).Contains(p.PriceLevelId)) && p.GattungId == gattungId).Select(p => p.ReductionTypeId);

            // Yields each reduction type once, in the tariff's list order.
            var result = tariff.Parameters.ReductionTypes.Where(g => matchingIds.Contains(g.Id));
            foreach (var reductionType in result)
            {
                yield return ReductionType.FromValueType(reductionType);
            }
        }

        /// <summary>
        /// Lists the validities still possible for the fixed price level, tariff class, gattung,
        /// service class and reduction.
        /// </summary>
        public IEnumerable<IValidity> GetMatchingValidities(string tariffId, DateTime tariffVersion, string priceLevelId,
            string tariffClassId,
            string gattungId,
            string serviceClassId,
            string reductionTypeId)
        {
            var tariff = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version == tariffVersion) ?? ProductPresentation.Tariffs.First();

            // Exact matches on every id except the price level, which also accepts
            // MatchingPriceLevels results.
            var matchingIds = tariff.Products.Where(p =>
                p.ReductionTypeId == reductionTypeId && p.ServiceClassId == serviceClassId &&
                p.TariffClassId == tariffClassId && (p.PriceLevelId == priceLevelId || MatchingPriceLevels(priceLevelId, tariffId, tariffVersion).Contains(p.PriceLevelId)) && p.GattungId == gattungId).Select(p => p.ValidityId);

            // Yields each validity once, in the tariff's list order, converted with
            // Validity.FromValueType.
            var result = tariff.Parameters.Validities.Where(g => matchingIds.Contains(g.Id));
            foreach (var validity in result)
            {
                yield return Validity.FromValueType(validity);
            }
        }

        #endregion

    }
}
