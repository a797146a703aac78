/*
 * Wraps a list of stored priced products so that a whole product relation container can be saved
 * and restored as one entry. Every element is converted through PricedProductDatabaseEntry in each
 * direction.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using System.Collections.Generic;
using System.Linq;

namespace Ralranor.App.Common.Database.KeyValueEntries.Product
{
    public class PricedProductRelationContainerDatabaseEntry : IKeyValueDatabaseEntry
    {
        #region Public Properties
        
        public List<PricedProductDatabaseEntry> PricedProducts { get; set; }

        #endregion // Public Properties

        #region Public Methods

        /// <summary>
        /// The restored sequence is a deferred Select, so each enumeration converts the stored
        /// entries again. The list must hold no null elements by then, since ToPricedProduct is
        /// called on each element directly.
        /// </summary>
        public ProductRelationContainer ToProductRelationContainer()
        {
            return new ProductRelationContainer
            {
                PricedProducts = PricedProducts?.Select(
                    pp => pp.ToPricedProduct())
            };
        }

        /// <summary>
        /// Returns null for a null container and keeps a null product sequence null. Otherwise the
        /// sequence is converted eagerly with ToList, so a null product inside it becomes a null
        /// list element.
        /// </summary>
        public static PricedProductRelationContainerDatabaseEntry
            FromProductRelationContainer(ProductRelationContainer
            productRelationContainer)
        {
            if (productRelationContainer == null)
            {
                return null;
            }

            return new PricedProductRelationContainerDatabaseEntry
            {
                PricedProducts = productRelationContainer.PricedProducts?.Select(
                    pp =>
                        PricedProductDatabaseEntry.FromPricedProduct(pp)).ToList()
            };
        }

        #endregion // Public Methods
    }
}
