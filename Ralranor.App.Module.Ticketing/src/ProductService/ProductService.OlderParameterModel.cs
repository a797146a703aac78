using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Ralranor.App.Module.Ticketing.Util;
using Ralranor.App.Module.Ticketing.NewProductParameter;
using Ralranor.App.Module.Ticketing.ProductParameter;
using Ralranor.App.Module.Ticketing.Business.Services.Util;
using Ralranor.App.Module.VasWebApi.Models;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.Logging.Exception;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.OutletsByProduct;
using Ralranor.App.Module.VasWebApi.Models.ProductParameters;
using Ralranor.Api.Core;
using ProductGroupType = Ralranor.App.Module.PurchaseConfiguration.ProductGroupType;
using ProductRefType = Ralranor.App.Module.PurchaseConfiguration.ProductRefType;

namespace Ralranor.App.Module.Ticketing.ProductService
{
    /// <summary>
    /// The product service is responsible for providing useful methods to fetch
    /// product data from the source (VasApi, assets) and reformat it to be shown
    /// on the different Wf devices.
    /// </summary>
    public partial class ProductService : IProductService
    {        
        /// <summary>
        /// Gets a sorted dictionary of current parameters.
        /// </summary>
        /// <returns>sorted dictionary of current parameters</returns>
        public Dictionary<int, ProductParameter.ProductParameter> GetParameters()
        {
            // The sorted dictionary orders parameters by Position. When two parameters share a
            // Position, only the first one in Parameters is kept.
            var sortedDictionary = new SortedDictionary<int, ProductParameter.ProductParameter>();

            foreach (var parameter in Parameters)
            {
                if (!sortedDictionary.ContainsKey(parameter.Position))
                {
                    sortedDictionary.Add(parameter.Position, parameter);
                }
            }

            // The result is keyed by Position, not by list index. Callers that index it with 0, 1,
            // 2 depend on parameters existing at exactly those positions.
            return new Dictionary<int, ProductParameter.ProductParameter>(sortedDictionary);
        }

        /// <summary>
        /// Stores the user selection of the first two products, saved by language neutral id.
        /// These products represent Ticket (first product) and Reduction (second product).
        /// </summary>
        public void SetChosenProducts(string validityValueTypeId, string priceLevelValueTypeId,
            string tariffClassValueTypeId, string ticketProductId, string gattungId, string reductionProductId)
        {
            // GetParameters builds a new dictionary on every call, but the values are the same
            // parameter objects, so the assignments still apply to Parameters. Positions 0 to 5
            // must all exist, otherwise a KeyNotFoundException is thrown.
            GetParameters()[0].ChosenProduct.ValueName = ticketProductId;
            // Positions 0, 1 and 4 hold product idents (ticket, reduction, gattung) and use the
            // product ident access. Positions 2, 3 and 5 hold parameter value type ids and use the
            // value type access.
            GetParameters()[0].ChosenProduct.ValueNameAccess = this.CreateProductIdentAccessImplementation();

            GetParameters()[1].ChosenProduct.ValueName = reductionProductId;
            GetParameters()[1].ChosenProduct.ValueNameAccess = this.CreateProductIdentAccessImplementation();

            GetParameters()[2].ChosenProduct.ValueName = tariffClassValueTypeId;
            GetParameters()[2].ChosenProduct.ValueNameAccess = this.CreateParamValueTypeAccessImplementation();

            GetParameters()[3].ChosenProduct.ValueName = priceLevelValueTypeId;
            GetParameters()[3].ChosenProduct.ValueNameAccess = this.CreateParamValueTypeAccessImplementation();

            GetParameters()[4].ChosenProduct.ValueName = gattungId;
            GetParameters()[4].ChosenProduct.ValueNameAccess = this.CreateProductIdentAccessImplementation();

            GetParameters()[5].ChosenProduct.ValueName = validityValueTypeId;
            GetParameters()[5].ChosenProduct.ValueNameAccess = this.CreateParamValueTypeAccessImplementation();
        }

        /// <summary>
        /// Gets the user name identified by the id of a product.
        /// </summary>
        /// <param name="productId">product Id or gattung id</param>
        /// <returns>name of the product or null if the product can not be found</returns>
        public string GetProductNameByProductId(string productId)
        {
            if (ProductPresentation.Products != null)
            {
                // The product is matched by comparing its ident with productId, and its name is
                // returned. Any other case returns null.
                var identAccess = this.CreateProductIdentAccessImplementation();
                var item = ProductPresentation.Products.FirstOrDefault(p => identAccess.GetName(p) == productId);
                if (item != null)
                {
                    return ProductNameAccess.GetName(item);
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the user selected or suggested validity given the validity id.
        /// </summary>
        /// <param name="validityId">validity id</param>
        /// <returns>validity</returns>
        public ValidityValueType GetValidityById(string validityId,string tariffId,DateTime tariffVersion )
        {    
            // The tariff is matched by id and by the version from GetPossibleTariffVersion. If no
            // tariff matches, FirstOrDefault returns null and dereferencing Parameters throws a
            // NullReferenceException. The same holds for the other single-expression lookups that
            // follow.
            return ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version == GetPossibleTariffVersion(tariffId, tariffVersion)).Parameters.Validities.FirstOrDefault(v => v.Id == validityId);            
        }

        /// <summary>
        /// Return current tariff element from the product presentation using the current selected tariff id.
        /// </summary>
        /// <param name="tariffId">Id that makes tariff unique</param>
        /// <returns>current element</returns>
        public ProductPresentationTariff GetCurrentTariff(string tariffId, DateTime tariffVersion)
        {
            return ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version == GetPossibleTariffVersion(tariffId, tariffVersion)); 
        }

        /// <summary>
        /// Returns the product identified via the prd element of the assigned product.
        /// </summary>
        /// <param name="assignedProduct">assigned product</param>
        /// <returns>product</returns>
        public ProductGroupType GetProductGroupForAssignedProduct(ProductRefType assignedProduct, string tariffId, DateTime tariffVersion)
        {
            // Contains uses the equality of ProductRefType, so the assigned product must compare
            // equal to an entry in AssignedProductRefs.
            return ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version == GetPossibleTariffVersion(tariffId, tariffVersion)).ProductGroups.FirstOrDefault(p => p.AssignedProductRefs.Contains(assignedProduct));
        }

        /// <summary>
        /// Returns the priced product identified by its id.
        /// </summary>
        /// <param name="pricedProductId">product id</param>
        /// <returns>priced product</returns>
        public PricedProductRefType GetPricedProductById(string pricedProductId, string tariffId, DateTime tariffVersion) 
        {
            return ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version == GetPossibleTariffVersion(tariffId, tariffVersion)).PricedProducts
                .FirstOrDefault(p => p.Id == pricedProductId);
        }

        /// <summary>
        /// Returns all priced products identified by their gattung id, price level, and tariff
        /// </summary>
        /// <param name="gattungId">gattung Id</param>
        /// <param name="priceLevelId">priceLevel Id</param>
        /// <param name="tariffId">tariff id</param>
        /// <returns>A list of products matching criteria</returns>
        public IEnumerable<PricedProductRefType> GetPricedProductsByGattungAndPriceLevel(string gattungId, string priceLevelId, string tariffId, DateTime tariffVersion)
        {
            // Every priced product with the given gattung id is kept when the price level id is
            // null, empty or whitespace. Otherwise a product is kept when its price level equals
            // the requested one or appears in MatchingPriceLevels for the requested price
            // level.
            return ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version == GetPossibleTariffVersion(tariffId, tariffVersion)).PricedProducts.Where(pg => pg.GattungId == gattungId && (string.IsNullOrWhiteSpace(priceLevelId) || (priceLevelId == pg.PriceLevelId || MatchingPriceLevels(priceLevelId, tariffId, tariffVersion).Contains(pg.PriceLevelId))));
        }

        /// <summary>
        /// Returns the restrictions for buying in advance of the product identified by gattung id and price level.
        /// </summary>
        /// <param name="gattungsId">gattung id</param>
        /// <param name="priceLevelId">price level id</param>
        /// <param name="tariffId">tariff id</param>
        /// <param name="tariffVersion">tariff version</param>
        /// <returns>restrictions for buying in advance</returns>
        public IEnumerable<PurchaseInAdvanceRestrictions> GetPurchaseInAdvanceRestrictions(string gattungsId, string priceLevelId, string tariffId, DateTime tariffVersion)
        {
            // The method is an iterator, so none of this runs until the caller enumerates the
            // result. Each enumeration repeats the lookups and converts the rules again.
            var product = GetProductFromGattungPriceLevelId(gattungsId, priceLevelId, tariffId, tariffVersion);
            if (product == null)
            {
                yield break;
            }

            // This lookup resolves the tariff version through GetPossibleTariffVersion like the
            // other lookups. If no tariff matches, the sequence is empty.
            var validity = ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version == GetPossibleTariffVersion(tariffId, tariffVersion))?.Parameters.Validities.FirstOrDefault(v => v.Id == product.ValidityId);
            // A missing product, a missing validity or a validity without PurchaseNotAllowed
            // entries all give an empty sequence instead of null.
            if (validity == null || validity.PurchaseNotAllowed == null)
            {
                yield break;
            }

            foreach (var purchaseNotAllowedRule in validity.PurchaseNotAllowed)
            {
                // Each PurchaseNotAllowed entry yields exactly one restriction, in the same order
                // as the entries.
                var preSellingRules = ProductPresentationConverter.ConvertPurchaseNotAllowed(purchaseNotAllowedRule);
                yield return new PurchaseInAdvanceRestrictions
                {
                    NotAllowedFrom = preSellingRules.NotAllowedFrom,
                    NotAllowedTo = preSellingRules.NotAllowedTo,
                    NotAllowedWeekDays = preSellingRules.NotAllowedWeekDays
                };
            }
        }

        /// <summary>
        /// Returns the validity matching the selected product via product validity id.
        /// </summary>
        /// <param name="product">Product</param>
        /// <returns>Validity</returns>
        public ValidityValueType GetValiditySearchForProductValidityId(PricedProductRefType product, string tariffId, DateTime tariffVersion)
        {
            return ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version == GetPossibleTariffVersion(tariffId, tariffVersion)).Parameters.Validities.FirstOrDefault(v => v.Id == product.ValidityId);
        }

        /// <summary>
        /// Returns the product matching the product reference. 
        /// </summary>
        /// <param name="productRef">Product reference</param>
        /// <returns>Product</returns>
        public ProductPresentationTariff GetTariffForProductRef(PricedProductRefType productRef, string tariffId, DateTime tariffVersion)
        {
            var pg = GetProductGroupForAssignedProductRef(productRef, tariffId, tariffVersion);
            if (pg != null)
            {
                // The search is over all tariffs and does not filter by id or version. It returns
                // the first tariff whose ProductGroups contains the group that was found, which is
                // not necessarily the tariff used to find it.
                return ProductPresentation.Tariffs.FirstOrDefault(t => t.ProductGroups.Contains(pg));
            }

            return null;
        }


        private ProductGroupType GetProductGroupForAssignedProductRef(PricedProductRefType productRef, string tariffId, DateTime tariffVersion)
        {
            // A group matches when any of its assigned refs has either the same priced product id
            // or the same gattung id. A gattung match alone is enough, so the first group
            // containing that gattung wins.
            return ProductPresentation.Tariffs.FirstOrDefault(t => t.Id == tariffId && t.Version == GetPossibleTariffVersion(tariffId, tariffVersion)).ProductGroups.FirstOrDefault(pg => pg.AssignedProductRefs.Any(
                    p => p.pricedProductId == productRef.Id || p.gattungId == productRef.GattungId));
        }

        /// <summary>
        /// Gets all visibility rules from product presentation tariff identified by an tariff id and an assigned product ref.
        /// </summary>
        /// <param name="tariffId">tariff id</param>
        /// <param name="assignedProduct">assigned product</param>
        /// <returns>list of priced product visibility rules or null if no matching tariff is found</returns>
        public List<PricedProductVisibilityRule> GetVisibilityRulesForProductRef(string tariffId, PricedProductRefType pricedProductRef,DateTime tariffVersion)
        {
            var tariff = GetCurrentTariff(tariffId, tariffVersion); 
            if (tariff != null)
            {
                // The rules are compared with ==, so the result depends on how
                // PricedProductVisibilityRule's ref type defines equality. With no overload, this
                // is a reference comparison. An empty list means the tariff was found but has no
                // matching rule, while null means no tariff was found.
                return tariff.PricedProductVisibilityRules.Where(r => r.PricedProductRef == pricedProductRef).ToList();
            }

            return null;
        }
    }
}
