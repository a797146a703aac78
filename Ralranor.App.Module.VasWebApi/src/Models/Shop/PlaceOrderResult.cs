/*
 * Returns the number of the order that was placed.
 */
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;

namespace Ralranor.App.Module.VasWebApi.Models.Shop
{
    public class PlaceOrderResult
    {
        public long OrderNumber { get; set; }
    }
}
