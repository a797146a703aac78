/*
 * Carries the outcome of a product load: a success flag, an update timestamp and the priced
 * products it returned.
 */
using System;
using System.Collections.Generic;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;

namespace Ralranor.App.Module.Ticketing.Models
{
    public class LoadFilteredProductsResult
    {
        public bool Success { get; set; }
        public DateTime UpdateDate { get; set; }

        public IEnumerable<PricedProduct> Products { get; set; }
    }
}
