using System.Collections.Generic;
using Ralranor.App.Module.PurchaseConfiguration;

namespace Ralranor.App.Module.Ticketing.ProductService
{
    /// <summary>
    /// The product parameters that the ParamsToDisplay entries of product groups and price levels
    /// name by Id; the app registers them here.
    /// </summary>
    public static class ProductParams
    {
        public static List<ProductParam> list { get; } = new List<ProductParam>();
    }

    /// <summary>
    /// A product parameter known under an Id.
    /// </summary>
    public class ProductParam : ProductParameter.ProductParameter
    {
        public ProductParam(string id, ParamOnScreenTypeType type, int position, string title, string icon, string defaultId = null)
            : base(type, position, title, icon, defaultId)
        {
            Id = id;
        }

        public string Id { get; }
    }
}
