/*
 * Product search request whose TypedModel filters by external price-level idents, external product
 * idents and FsvTariffClassificationPvs values, plus a GetFlatProducts flag.
 */
using System.Collections.Generic;

namespace Ralranor.App.Module.VasWebApi.Models.ProductSearch
{
    public class ProductFilterRequestModel : BaseProductRequest
    {
        public ProductFilter TypedModel { get; set; }
    }

    public class ProductFilter
    {
        public IEnumerable<string> PriceLevelIdentsExternal { get; set; }

        public IEnumerable<string> ProductIdentsExternal { get; set; }
        public IEnumerable<string> FsvTariffClassificationPvs { get; set; }
        public bool GetFlatProducts { get; set; }
    }
}
