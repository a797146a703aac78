// Stand-in for the ticket-shop web API: tariff points and the product search, each product priced from the catalogue for its price level (fare area) and the zones travelled.
using System;
using System.Collections.Generic;
using System.Linq;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.ProductSearchInfo;

namespace VasServer
{
    internal sealed partial class Api
    {
        private void AddProductSearch()
        {
            foreach (var anonymous in new[] { "", "Anonymous" })
            {
                _routes["ProductSearch/RelationProducts" + anonymous] = call => Signed(call, anonymous, () => RelationProducts(call.TripDate, call.Body<Relation>()));
                _routes["ProductSearch/FilteredProducts" + anonymous] = call => Signed(call, anonymous, () => FilteredProducts(call.TripDate, call.Body<ProductFilter>()));
                // One answer per filter or relation, named by its product and price level, each searched on its own date.
                _routes["ProductSearch/FilteredProductsBundled" + anonymous] = call => Signed(call, anonymous, () => call.Body<List<ProductFilterRequestModel>>()
                    .Select(r => new PriceProductResponseModel { ProductIdentExternal = r.ProductIdentExternal, PriceLevelIdentExternal = r.PriceLevelIdentExternal, PricedProducts = FilteredProducts(r.ProductSearchDate, r.TypedModel) }).ToList());
                _routes["ProductSearch/RelationProductsBundled" + anonymous] = call => Signed(call, anonymous, () => call.Body<List<RelationRequestModel>>()
                    .Select(r => new PriceProductResponseModel { ProductIdentExternal = r.ProductIdentExternal, PriceLevelIdentExternal = r.PriceLevelIdentExternal, PricedProducts = RelationProducts(r.ProductSearchDate, r.TypedModel) }).ToList());
                _routes["ProductSearch/FlatProducts" + anonymous] = call => Signed(call, anonymous, () => Products(call.TripDate, p => p.Flat, p => Catalogue.Price(p, 1, null)));
            }

            _routes["ProductSearch/TariffPoints"] = call =>
            {
                var terms = call.Body<TariffPointSearch>().SearchTerms?.Where(t => !string.IsNullOrWhiteSpace(t)).ToList() ?? new List<string>();
                return Catalogue.TariffPoints.Where(p => terms.Any(t => t == p.TariffPointIdent ||
                    (p.Station ?? p.Tariffzone).Description.Contains(t.Trim(), StringComparison.OrdinalIgnoreCase))).ToList();
            };
            // Every tariff point with its zone: the stations the app's station cache keeps, and the bare zones.
            _routes["ProductSearch/GetAllZoneTariffPoints"] = _ => Catalogue.TariffPoints.ToList();
            _routes["TravelEnquiryTariffication/GetProductsByZones"] = call =>
            {
                var request = call.Body<FindProductsByZoneRequest>();
                var zones = request.Zones?.Select(Catalogue.ZoneOf).Where(z => z != null).Distinct().Count() ?? 0;
                return Products(request.TripDate, p => !p.Flat, p => Catalogue.Price(p, zones, null));
            };
            _routes["TravelEnquiryTariffication/GetRelationProducts"] = call =>
            {
                var request = call.Body<ProductRequest>();
                var (fromIdent, toIdent) = (Ident(request.Relation?.From) ?? request.Waypoints?.FirstOrDefault()?.Ident, Ident(request.Relation?.To) ?? request.Waypoints?.LastOrDefault()?.Ident);
                var (from, to) = (Catalogue.ZoneOf(fromIdent), Catalogue.ZoneOf(toIdent));
                // Each product carries the relation of the connection's stops and is priced at the fare
                // areas that hold both, as RelationProducts' are.
                var relation = new Relation { From = Catalogue.TariffPoints.FirstOrDefault(p => p.TariffPointIdent == fromIdent), To = Catalogue.TariffPoints.FirstOrDefault(p => p.TariffPointIdent == toIdent) };
                var areas = Catalogue.AreasHolding(from, to, request.PriceLevelIdentsExternal);
                var products = Products(request.TripDate,
                    p => !p.Flat && areas.Any() && (request.ProductIdentsExternal?.Any() != true || request.ProductIdentsExternal.Contains(p.IdentExternal)),
                    p => Catalogue.Price(p, Catalogue.ZonesTravelled(from, to), areas, relation));
                products.ForEach(p => p.ProductRequestId = request.ProductRequestId);
                return products;
            };
        }

        private static object Signed(Call call, string anonymous, Func<object> search)
        {
            if (anonymous == "")
            {
                _ = call.User;
            }

            return search();
        }

        private static string Ident(TravelEnquiryTariffPointResponse point) => point?.Tariffzone?.Ident ?? point?.Station?.Ident ?? point?.TariffPointIdent;

        /// <summary>
        /// The catalogue's products for a trip date within its tariff version.
        /// </summary>
        private List<PricedProduct> Products(DateTime tripDate, Func<Catalogue.Product, bool> filter, Func<Catalogue.Product, IEnumerable<PricedProduct>> price) =>
            tripDate.Date < Catalogue.TariffVersion.Date
                ? new List<PricedProduct>()
                : Catalogue.Products.Where(filter).SelectMany(price).ToList();

        /// <summary>
        /// The relation's products priced for the zones between its points, at the fare areas that
        /// hold both (flat ones too when asked), its points filled in from the catalogue. A relation
        /// product carries the relation's two stops as its waypoints, as a journey's products do:
        /// the sale then takes it from the products its item found (PurchaseServiceHelper.CreateSaleAsync,
        /// "when each one carries waypoints"), not from a new search that gives the flat ones too.
        /// </summary>
        private List<PricedProduct> RelationProducts(DateTime tripDate, Relation relation)
        {
            var points = Catalogue.TariffPoints.ToList();
            TariffPoint Complete(TariffPoint point) => points.FirstOrDefault(p => p.TariffPointIdent == (point?.TariffPointIdent ?? point?.Station?.Ident ?? point?.Tariffzone?.Ident)) ?? point;
            var priced = new Relation { From = Complete(relation.From), To = Complete(relation.To), Via = relation.Via, ViaText = relation.ViaText, TxIdent = relation.TxIdent };
            var (from, to) = (Catalogue.ZoneOf(relation.From), Catalogue.ZoneOf(relation.To));
            var zones = Catalogue.ZonesTravelled(from, to);
            // A product, flat or not, is the relation's at the fare areas that hold both its ends.
            var areas = Catalogue.AreasHolding(from, to, new[] { relation.PriceLevelIdentExternal });
            var waypoints = new[] { priced.From, priced.To }.Select(p => new TravelEnquiryWaypoint { Ident = p?.TariffPointIdent, ShortDescription = p?.Station?.Description }).ToList();
            var products = Products(tripDate, p => (!p.Flat || relation.GetFlatProducts) && areas.Any(), p => Catalogue.Price(p, zones, areas, priced));
            products.Where(p => p.Relation != null).ToList().ForEach(p => p.Waypoints = waypoints);
            return products;
        }

        /// <summary>
        /// Products by class, price level and tariff, the relation products at their price for one
        /// zone: the classes named, flat or not (the app names a flat class for a later date
        /// without asking for flat ones); with none named, flat ones only when asked for.
        /// </summary>
        private List<PricedProduct> FilteredProducts(DateTime tripDate, ProductFilter filter) =>
            Products(tripDate,
                p => (filter.ProductIdentsExternal?.Any() == true ? filter.ProductIdentsExternal.Contains(p.IdentExternal) : !p.Flat || filter.GetFlatProducts) &&
                     (filter.FsvTariffClassificationPvs?.Any() != true || filter.FsvTariffClassificationPvs.Contains(Catalogue.Pv)),
                p => Catalogue.Price(p, 1, filter.PriceLevelIdentsExternal));
    }
}
