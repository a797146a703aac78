using System.Collections.Generic;
using Newtonsoft.Json;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;

namespace Ralranor.App.Module.Ticketing.ProductParameter
{
    /// <summary>
    /// Holds the priced products related to a product item, serialized as a JSON array.
    /// </summary>
    public class ProductRelationContainer
    {
        [JsonConverter(typeof(JsonEnumerableTypeConverter<PricedProduct>))]
        public IEnumerable<PricedProduct> PricedProducts { get; set; }
    }
}
