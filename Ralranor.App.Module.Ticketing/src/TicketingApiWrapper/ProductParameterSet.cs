/*
 * Wraps one ProductParameters object for a product.
 */
using System;
using Ralranor.App.Module.Ticketing.Contracts.Products;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Shop;

namespace TicketingApiWrapper
{
    [Serializable]
    public class ProductParameterSet
    {
        public ProductParameters ProductParameters { get; set; }

        /// <summary>
        /// Protected internal, so it is visible only inside this assembly and to derived types, and
        /// Newtonsoft skips non-public properties by default.
        /// </summary>
        protected internal IProductParameter[] ProductParameter { get; set; }
    }
}
