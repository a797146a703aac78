// Stand-in for the ticket-shop web API: its catalogue (catalogue.json): tariff points with zones, products with prices per price level (fare area), documents, stops and trips.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Account;
using Ralranor.App.Module.VasWebApi.Models.Information;
using Ralranor.App.Module.VasWebApi.Models.Legal;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.TravelEnquiry.Definitions;

namespace VasServer
{
    internal sealed class Catalogue
    {
        public sealed class Zone
        {
            public string Ident { get; set; }
            public string Name { get; set; }
            public int Ring { get; set; }
        }

        public sealed class Stop
        {
            public string Ident { get; set; }
            public string Name { get; set; }
            public string Zone { get; set; }
            public string Ifopt { get; set; }
            public double Latitude { get; set; }
            public double Longitude { get; set; }
            public string MeansOfTransport { get; set; }
        }

        /// <summary>
        /// Prices per price level (fare area); the n-th price holds for n zones travelled, the
        /// last for more. A flat product has one price whatever the relation.
        /// </summary>
        public sealed class Product
        {
            public string Ident { get; set; }
            public string IdentExternal { get; set; }
            public string Description { get; set; }
            /// <summary>The short name of the product's tariff class (passenger type), the tickets' TariffClassTag.</summary>
            public string TariffClass { get; set; }
            public bool Flat { get; set; }
            public int ValidityMinutes { get; set; }
            public int Entitlements { get; set; } = 1;
            public Dictionary<string, decimal[]> Prices { get; set; }
        }

        /// <summary>
        /// A line runs its stops in order, Minutes after its departure at the first stop; it
        /// departs every Every minutes from First to Last each day.
        /// </summary>
        public sealed class Line
        {
            public string Name { get; set; }
            public MoTTypeEnum Type { get; set; }
            public string[] Stops { get; set; }
            public int[] Minutes { get; set; }
            public TimeSpan First { get; set; }
            public TimeSpan Last { get; set; }
            public int Every { get; set; }
        }

        public string Pv { get; set; }
        public DateTime TariffVersion { get; set; }
        public DateTime TariffPointsUpdated { get; set; }
        public List<string> FeatureFlags { get; set; }
        public MinimumVersionResponseModel MinimumVersion { get; set; }
        public PasswordSecurityRules PasswordRules { get; set; }
        public LegalContent Legal { get; set; }
        public DateTime DocumentsUpdated { get; set; }
        public Dictionary<string, string> Documents { get; set; }
        public List<CustomerNotification> Notices { get; set; }
        public List<Zone> Zones { get; set; }
        /// <summary>The zones of each fare area (price level).</summary>
        public Dictionary<string, List<string>> Areas { get; set; }
        /// <summary>The printed name of each fare area (price level), as its tickets print it.</summary>
        public Dictionary<string, string> AreaNames { get; set; }
        /// <summary>The layout tag of each fare area (price level), which the app's ticket texts and icons read.</summary>
        public Dictionary<string, string> AreaTags { get; set; }
        public List<Stop> Stops { get; set; }
        public List<Product> Products { get; set; }
        public List<Line> Lines { get; set; }

        public static Catalogue Load()
        {
            using var stream = typeof(Catalogue).Assembly.GetManifestResourceStream("VasServer.catalogue.json");
            using var reader = new StreamReader(stream);
            return JsonConvert.DeserializeObject<Catalogue>(reader.ReadToEnd(), Api.Json);
        }

        /// <summary>
        /// A stop as a station tariff point, a zone as a zone tariff point.
        /// </summary>
        public IEnumerable<TariffPoint> TariffPoints =>
            Stops.Select(s => new TariffPoint
            {
                TariffPointIdent = s.Ident,
                Type = TariffPointTypes.Stations,
                Pv = Pv,
                Station = new TariffPointElement
                {
                    Ident = s.Ident, Description = s.Name, ShortDescription = s.Name, Ifopt = s.Ifopt, Pv = Pv,
                    XGeo = s.Longitude, YGeo = s.Latitude, MeansOfTransport = s.MeansOfTransport
                },
                Tariffzone = ZoneElement(Zones.First(z => z.Ident == s.Zone))
            }).Concat(Zones.Select(z => new TariffPoint
            {
                TariffPointIdent = z.Ident,
                Type = TariffPointTypes.TariffZones,
                Pv = Pv,
                Tariffzone = ZoneElement(z)
            }));

        private TariffPointElement ZoneElement(Zone zone) =>
            new TariffPointElement { Ident = zone.Ident, Description = zone.Name, ShortDescription = zone.Ident, Pv = Pv, Rank = zone.Ring };

        /// <summary>
        /// The zone of a tariff point sent by the app: by its zone, its station or its ident.
        /// </summary>
        public Zone ZoneOf(TariffPoint point)
        {
            var ident = point?.Tariffzone?.Ident ?? point?.Station?.Ident ?? point?.TariffPointIdent;
            return ZoneOf(ident) ?? ZoneOf(point?.TariffPointIdent);
        }

        public Zone ZoneOf(string ident) =>
            Zones.FirstOrDefault(z => z.Ident == ident) ?? Zones.FirstOrDefault(z => z.Ident == Stops.FirstOrDefault(s => s.Ident == ident)?.Zone);

        public static int ZonesTravelled(Zone from, Zone to) => from == null || to == null ? 0 : Math.Abs(from.Ring - to.Ring) + 1;

        /// <summary>The fare areas that hold both zones, of the price levels asked for (all when none is named).</summary>
        public List<string> AreasHolding(Zone from, Zone to, IEnumerable<string> priceLevels)
        {
            var asked = priceLevels?.Where(l => !string.IsNullOrEmpty(l)).ToList();
            return Areas.Where(a => a.Value.Contains(from?.Ident) && a.Value.Contains(to?.Ident) && (asked?.Any() != true || asked.Contains(a.Key)))
                .Select(a => a.Key).ToList();
        }

        /// <summary>
        /// The product priced for each of its price levels (or the one asked for) over the given
        /// number of zones; a relation product needs at least one zone, a flat one none.
        /// </summary>
        public IEnumerable<PricedProduct> Price(Product product, int zones, IEnumerable<string> priceLevels, Relation relation = null)
        {
            if (!product.Flat && zones < 1)
            {
                yield break;
            }

            foreach (var level in product.Prices.Where(p => priceLevels?.Any(l => !string.IsNullOrEmpty(l)) != true || priceLevels.Contains(p.Key)))
            {
                var price = new Price
                {
                    Amount = level.Value[Math.Min(Math.Max(zones, 1), level.Value.Length) - 1],
                    PriceLevelIdent = level.Key,
                    PriceLevel = level.Key,
                    PriceLevelPrint = AreaNames[level.Key],
                    Currency = Currencies.Eur
                };
                yield return new PricedProduct
                {
                    Ident = product.Ident,
                    IdentExternal = product.IdentExternal,
                    Description = product.Description,
                    ProductType = product.Flat ? ProductType.Flat : ProductType.Relation,
                    Pv = Pv,
                    Tariffversion = TariffVersion,
                    EntitlementQuantity = product.Entitlements,
                    Price = price,
                    // The purchase reads the product's prices (one per currency) as well as its price.
                    Prices = new List<Price> { price },
                    Relation = product.Flat ? null : relation
                };
            }
        }

        public Product FindProduct(PricedProduct product) =>
            Products.FirstOrDefault(p => p.Ident == product?.Ident && (product.IdentExternal == null || p.IdentExternal == product.IdentExternal));
    }
}
