/*
 * Wraps a sequence of priced products so that JSON reads and writes it through
 * JsonEnumerableTypeConverter typed for PricedProduct.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Ralranor.App.Module.Ticketing.ProductParameter;
using Ralranor.App.Module.Ticketing.Utilities;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.UITest.Shared;

namespace Ralranor.App.Common.ProductPresentation.ProductParameter
{
    public class ProductRelationContainer
    {
        [JsonConverter(typeof(JsonEnumerableTypeConverter<PricedProduct>))]
        public IEnumerable<PricedProduct> PricedProducts { get; set; }
    }
}
