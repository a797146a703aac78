/*
 * Stores a shop product item as a flat key-value database entry and rebuilds the item from it.
 * FromProductItem copies each field of a ProductItem into a new entry, turning credit stock
 * values, product relations, the relation container and parameters into their own database entry
 * types. ToProductItem walks the same path back: it passes ProductGroupId, Name and SmallImage to
 * the ProductItem constructor and sets the other fields by initializer. It hands its ICoreApp down
 * to every parameter and, through it, to every parameter value. The two methods mirror each other
 * field by field, so a field added to only one of them is lost on a save and load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
namespace Ralranor.App.Common.Database.KeyValueEntries.Product
{
    public class ProductItemDatabaseEntry : IKeyValueDatabaseEntry
    {
        #region Properties

        public String GattungId { get; set; }

        public String PriceLevelId { get; set; }

        public String ProductRefId { get; set; }

        public String TxIdent { get; set; }

        public String TariffId { get; set; }

        public DateTime TariffVersion { get; set; }

        public String Title { get; set; }

        public String Subtitle { get; set; }

        public Boolean IsBundleTicket { get; set; }

        public Boolean IsStripesTicket { get; set; }

        public Int32 AmountOfStripesNeededForPurchase { get; set; }

        /// <summary>
        /// Kept as a database entry type, not the model type, and converted with ToCreditStockValue
        /// and FromCreditStockValue. PossibleCreditStock is converted the same way, one element at
        /// a time.
        /// </summary>
        public CreditStockValueDatabaseEntry CurrentCreditStock { get; set; }

        public List<CreditStockValueDatabaseEntry> PossibleCreditStock { get; set; }

        public Int32 Entitlements { get; set; }

        public Int32 EntitlementsActivated { get; set; }

        public Int32 MaxEntitlements { get; set; }

        public DateTime? RedeemUntil { get; set; }

        /// <summary>
        /// Unlike the credit stock and relation fields, this keeps the model type
        /// MultiTripFixedEntity and is assigned directly in both directions, with no conversion
        /// step.
        /// </summary>
        public MultiTripFixedEntity BundleTicketFixedEntity { get; set; }

        public Boolean BuyingWithoutEntitlementActivationPossible { get; set; }

        public String TestAutomationId { get; set; }

        public Int32 MaxNumberPurchase { get; set; }

        /// <summary>
        /// Name, SmallImage and TicketInfo hold interface types rather than database entry types
        /// and are assigned directly in both directions.
        /// </summary>
        public ITextResource Name { get; set; }

        public IImage SmallImage { get; set; }

        public Decimal Price { get; set; }

        public ITextResource TicketInfo { get; set; }

        public Boolean AlreadyBought { get; set; }

        public Boolean EnoughCreditStockAvailable { get; set; }

        public Boolean CanBeBoughtOrActivated { get; set; }

        /// <summary>
        /// FromProductItem leaves this null when the product item has no parameter list, and
        /// ToProductItem then adds no parameters when it is turned back.
        /// </summary>
        public List<ProductParameterAppDatabaseEntry> Parameters { get; set; }

        public PricedProductRelationDatabaseEntry Relation { get; set; }

        public Int64? OrderNumber { get; set; }

        public PricedProductRelationContainerDatabaseEntry ProductRelationContainer { get; set; }

        /// <summary>
        /// ToProductItem passes this to the ProductItem constructor together with Name and
        /// SmallImage, so these three are never set by its initializer.
        /// </summary>
        public String ProductGroupId { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Generate product item from the product entry collection object.
        /// </summary>
        public ProductItem ToProductItem(ICoreApp coreApp)
        {
            // Name, SmallImage and ProductGroupId are set only through the constructor. The nested
            // entries are read with ?., so a stored null stays null instead of throwing, and
            // PossibleCreditStock is rebuilt as a new list of converted values.
            var originalObject = new ProductItem(ProductGroupId, Name, SmallImage)
            {
                AlreadyBought = AlreadyBought,
                AmountOfStripesNeededForPurchase = AmountOfStripesNeededForPurchase,
                BundleTicketFixedEntity = BundleTicketFixedEntity,
                BuyingWithoutEntitlementActivationPossible = BuyingWithoutEntitlementActivationPossible,
                CanBeBoughtOrActivated = CanBeBoughtOrActivated,
                CurrentCreditStock = CurrentCreditStock?.ToCreditStockValue(),
                EnoughCreditStockAvailable = EnoughCreditStockAvailable,
                Entitlements = Entitlements,
                EntitlementsActivated = EntitlementsActivated,
                GattungId = GattungId,
                IsBundleTicket = IsBundleTicket,
                IsStripesTicket = IsStripesTicket,
                MaxEntitlements = MaxEntitlements,
                MaxNumberPurchase = MaxNumberPurchase,
                OrderNumber = OrderNumber,
                PossibleCreditStock = PossibleCreditStock?.Select(cs => cs.ToCreditStockValue()).ToList(),
                Price = Price,
                PriceLevelId = PriceLevelId,
                ProductRefId = ProductRefId,
                ProductRelationContainer = ProductRelationContainer?.ToProductRelationContainer(),
                RedeemUntil = RedeemUntil,
                Relation = Relation?.ToRelation(),
                Subtitle = Subtitle,
                TariffId = TariffId,
                TariffVersion = TariffVersion,
                TestAutomationId = TestAutomationId,
                TicketInfo = TicketInfo,
                Title = Title,
                TxIdent = TxIdent
            };

            // Each stored parameter is turned back with the same coreApp and added through
            // AddParameter, in stored list order. A null element inside the list would throw here,
            // because ToProductParameterApp is called on it directly.
            foreach (var param in Parameters ?? new List<ProductParameterAppDatabaseEntry>())
                originalObject.AddParameter(param.ToProductParameterApp(coreApp));

            return originalObject;
        }

        /// <summary>
        /// Creates a database entry from the memory object
        /// </summary>
        /// <param name="productItem">The memory object</param>
        /// <returns>The database entry, or null if the memory object is null</returns>
        public static ProductItemDatabaseEntry FromProductItem(ProductItem productItem)
        {
            // A null item gives a null entry rather than an exception, so callers that store an
            // optional product get null back and must check for it.
            if (productItem == null)
                return null;

            // Only PossibleCreditStock and Parameters are guarded with ?., so a missing list is
            // stored as null. CurrentCreditStock, Relation and ProductRelationContainer go
            // unchecked to their own From methods, which leaves null handling for those three to
            // those methods.
            return new ProductItemDatabaseEntry()
            {
                AlreadyBought = productItem.AlreadyBought,
                AmountOfStripesNeededForPurchase = productItem.AmountOfStripesNeededForPurchase,
                BundleTicketFixedEntity = productItem.BundleTicketFixedEntity,
                BuyingWithoutEntitlementActivationPossible = productItem.BuyingWithoutEntitlementActivationPossible,
                CanBeBoughtOrActivated = productItem.CanBeBoughtOrActivated,
                CurrentCreditStock = CreditStockValueDatabaseEntry.FromCreditStockValue(productItem.CurrentCreditStock),
                EnoughCreditStockAvailable = productItem.EnoughCreditStockAvailable,
                Entitlements = productItem.Entitlements,
                EntitlementsActivated = productItem.EntitlementsActivated,
                GattungId = productItem.GattungId,
                IsBundleTicket = productItem.IsBundleTicket,
                IsStripesTicket = productItem.IsStripesTicket,
                MaxEntitlements = productItem.MaxEntitlements,
                MaxNumberPurchase = productItem.MaxNumberPurchase,
                Name = productItem.Name,
                OrderNumber = productItem.OrderNumber,
                PossibleCreditStock = productItem.PossibleCreditStock?.Select(cs => CreditStockValueDatabaseEntry.FromCreditStockValue(cs)).ToList(),
                Parameters = productItem.Parameters?.Select(p => ProductParameterAppDatabaseEntry.FromProductParameterApp(p)).ToList(),
                Price = productItem.Price,
                PriceLevelId = productItem.PriceLevelId,
                ProductGroupId = productItem.ProductGroupId,
                ProductRefId = productItem.ProductRefId,
                ProductRelationContainer = PricedProductRelationContainerDatabaseEntry.FromProductRelationContainer(productItem.ProductRelationContainer),
                RedeemUntil = productItem.RedeemUntil,
                Relation = PricedProductRelationDatabaseEntry.FromRelation(productItem.Relation),
                SmallImage = productItem.SmallImage,
                Subtitle = productItem.Subtitle,
                TariffId = productItem.TariffId,
                TariffVersion = productItem.TariffVersion,
                TestAutomationId = productItem.TestAutomationId,
                TicketInfo = productItem.TicketInfo,
                Title = productItem.Title,
                TxIdent = productItem.TxIdent
            };
        }
        #endregion
    }
}
