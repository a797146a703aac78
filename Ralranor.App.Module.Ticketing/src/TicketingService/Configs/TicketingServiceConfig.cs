namespace Ralranor.App.Module.Ticketing.TicketingService.Configs
{
    using System.Collections.Generic;

    /// <summary>
    /// Product-relation settings for the ticketing service.
    /// </summary>
    public class TicketingServiceConfig
    {
        /// <summary>
        /// Gets or sets a value indicating whether if true:
        /// The client doesn't allow that a related product can be bought independently with it's default products.
        /// (e.g. If the related product has two default products assigned: related product + default product #1 + default product #2 then it can not be bought without at least one of them.)
        /// In this case the default product won't be assigned to the related product, but rather included in default products for all flat products.
        /// (e.g. Flat product --> default products = related product + default product #1 + default product #2)
        /// (e.g. Related product --> default products = { empty })
        /// if false: Related product with it's default product can either be bought..
        /// attached to flat product (flat product --> default products = related product + related product's default product(s))
        /// OR independently (related product --> default product = related product's default product(s))
        /// </summary>
        public bool SkipDefaultProductRelation { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether if related products should be filtered by restriction fare only.
        /// </summary>
        public bool FilterRelationProductsFromFlatProducts { get; set; }

        /// <summary>
        /// Ids that identify flat products; no default, so unset means null.
        /// </summary>
        public IEnumerable<string> FlatProductIds { get; set; }
    }
}
