/*
 * Maps a priced product to a flat key-value storage entry and back. FromPricedProduct copies
 * scalar fields directly and hands the nested prices, relation and waypoints to their own entry
 * types' converters, while ToPricedProduct reverses each step. The product type and waypoint type
 * are translated through conversion extensions in both directions. Nested collections are turned
 * into lists when stored but handed back as deferred LINQ sequences when restored.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Database.KeyValueEntries.Enquiry;
using Ralranor.App.Common.Database.KeyValueEntries.Enums;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralranor.App.Common.Database.KeyValueEntries.Product
{
    public class PricedProductDatabaseEntry : IKeyValueDatabaseEntry
    {
        #region Public Properties
        
        public string Ident { get; set; }
        public string IdentExternal { get; set; }
        public string Description { get; set; }
        public DatabaseEntryProductType ProductType { get; set; }
        public string Pv { get; set; }
        public DateTime Tariffversion { get; set; }
        public string ProductGroup { get; set; }
        public int? ProductCategory { get; set; }
        public int EntitlementQuantity { get; set; }
        /// <summary>
        /// A single price kept alongside the Prices list below. The two are converted
        /// independently, so neither is derived from the other in this class.
        /// </summary>
        public PricedProductPriceDatabaseEntry Price { get; set; }
        public PricedProductRelationDatabaseEntry Relation { get; set; }
        public bool HasDifferentPriceValidities { get; set; }
        public uint KaProductNumber { get; set; }
        public string SortNumber { get; set; }
        public string ProductRequestId { get; set; }
        public int AmountOfStripes { get; set; }
        public List<PricedProductPriceDatabaseEntry> Prices { get; set; }
        public List<TravelEnquiryWaypointDatabaseEntry> Waypoints { get; set; }
        public DatabaseEntryFsvWaypointTypes WaypointType { get; set; }
        /// <summary>
        /// Assigned by reference in both conversions, and this class makes no copy of the
        /// dictionary.
        /// </summary>
        public IDictionary<string, string> ExternalProductCreationData { get; set; }
        public string SpatialValidityText { get; set; }
        public string SpatialValidityShort { get; set; }

        #endregion // Public Properties

        #region Public Methods

        /// <summary>
        /// Builds a new product on every call. Nested parts that are null stay null through the ?.
        /// operators, so an entry without Price, Relation, Prices or Waypoints restores with those
        /// members null rather than empty.
        /// </summary>
        public PricedProduct ToPricedProduct()
        {
            // Prices and Waypoints are assigned as deferred Select queries over this entry's
            // lists. Every enumeration calls ToPrice or ToWaypoint again and produces fresh
            // objects, and edits made to the lists after this call show up in the restored
            // product.
            return new PricedProduct
            {
                AmountOfStripes = AmountOfStripes,
                Description = Description,
                EntitlementQuantity = EntitlementQuantity,
                ExternalProductCreationData = ExternalProductCreationData,
                HasDifferentPriceValidities = HasDifferentPriceValidities,
                Ident = Ident,
                IdentExternal = IdentExternal,
                KaProductNumber = KaProductNumber,
                Price = Price?.ToPrice(),
                Prices = Prices?.Select(p => p.ToPrice()),
                ProductCategory = ProductCategory,
                ProductGroup = ProductGroup,
                ProductRequestId = ProductRequestId,
                ProductType = ProductType.ToProductType(),
                Pv = Pv,
                Relation = Relation?.ToRelation(),
                SortNumber = SortNumber,
                SpatialValidityShort = SpatialValidityShort,
                SpatialValidityText = SpatialValidityText,
                Tariffversion = Tariffversion,
                Waypoints = Waypoints?.Select(wp => wp.ToWaypoint()),
                WaypointType = WaypointType.ToFsvWaypointTypes()
            };
        }

        /// <summary>
        /// Returns null for a null product. Unlike the reverse direction, each collection is forced
        /// with ToList, so the entry holds a snapshot that later changes to the product's sequences
        /// do not affect.
        /// </summary>
        public static PricedProductDatabaseEntry FromPricedProduct(PricedProduct pricedProduct)
        {
            if (pricedProduct == null)
            {
                return null;
            }

            // Price and Relation rely on their converters' own guards: FromPrice returns null for
            // a null price, and FromRelation returns null for a default relation. ProductType and
            // WaypointType are converted unconditionally through the FromProductType and
            // FromFsvWaypointTypes extensions.
            return new PricedProductDatabaseEntry
            {
                AmountOfStripes = pricedProduct.AmountOfStripes,
                Description = pricedProduct.Description,
                EntitlementQuantity = pricedProduct.EntitlementQuantity,
                ExternalProductCreationData = pricedProduct.ExternalProductCreationData,
                HasDifferentPriceValidities = pricedProduct.HasDifferentPriceValidities,
                Ident = pricedProduct.Ident,
                IdentExternal = pricedProduct.IdentExternal,
                KaProductNumber = pricedProduct.KaProductNumber,
                Price = PricedProductPriceDatabaseEntry.FromPrice(
                    pricedProduct.Price),
                Prices =
                    pricedProduct.Prices?.Select(p => PricedProductPriceDatabaseEntry.FromPrice(p)).ToList(),
                ProductCategory = pricedProduct.ProductCategory,
                ProductGroup = pricedProduct.ProductGroup,
                ProductRequestId = pricedProduct.ProductRequestId,
                ProductType = pricedProduct.ProductType.FromProductType(),
                Pv = pricedProduct.Pv,
                Relation = PricedProductRelationDatabaseEntry.FromRelation(
                    pricedProduct.Relation),
                SortNumber = pricedProduct.SortNumber,
                SpatialValidityShort = pricedProduct.SpatialValidityShort,
                SpatialValidityText = pricedProduct.SpatialValidityText,
                Tariffversion = pricedProduct.Tariffversion,
                Waypoints =
                    pricedProduct.Waypoints?.Select(wp =>
                        TravelEnquiryWaypointDatabaseEntry.FromWaypoint(wp))
                        .ToList(),
                WaypointType = pricedProduct.WaypointType.FromFsvWaypointTypes()
            };
        }

        #endregion // Public Methods
    }
}
