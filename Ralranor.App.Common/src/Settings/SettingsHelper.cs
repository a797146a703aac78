/*
 * Reads and writes user settings in the key-value database, where each SettingProperty maps to a
 * database key taken from configuration. GetSetting returns the stored entry, or null when the key
 * is blank. ClearInvoicingSetting overwrites the invoicing entry with IsUsed false.
 * ShouldSendInvoice returns true when every product in the order is a stripes charging product of
 * its tariff; otherwise the stored invoicing setting decides.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.TicketingApp.Strategy;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;

namespace Ralranor.App.Common.Settings
{
    /// <inheritdoc cref="ISettingsHelperApp"/>
    public class SettingsHelper : ISettingsHelperApp
    {
        #region Fields

        private readonly IConfiguration _configuration;
        private readonly IKeyValueDatabase _keyValueDatabase;
        private readonly Module.Ticketing.ProductService.IProductService _productService;

        #endregion Fields

        #region Constructors

        /// <inheritdoc />
        public SettingsHelper(
            IConfiguration configuration,
            IKeyValueDatabase keyValueDatabase,
            Module.Ticketing.ProductService.IProductService productService)
        {
            _configuration = configuration;
            _keyValueDatabase = keyValueDatabase;
            _productService = productService;
        }

        #endregion Constructors
        
        #region Methods

        /// <inheritdoc />
        public async Task<SettingDbEntry> GetSetting(SettingProperty settingProperty)
        {
            var dbKey = GetSettingDbKey(settingProperty);

            // A blank configured key returns null instead of querying the database.
            if (string.IsNullOrWhiteSpace(dbKey))
                return null;

            return await _keyValueDatabase.GetValueAsync<SettingDbEntry>(dbKey);
        }

        /// <inheritdoc />
        public async Task ClearInvoicingSetting()
        {
            // Unlike GetSetting, this does not check for a blank key, so the entry is written
            // under whatever key configuration yields.
            var dbKeyInvoicing = GetSettingDbKey(SettingProperty.Invoicing);

            // The Id mirrors the key, and the new entry replaces any stored invoicing entry.
            var settingToRefresh = new SettingDbEntry
            {
                Id = dbKeyInvoicing,
                IsUsed = false
            };

            await _keyValueDatabase.SetValueAsync(dbKeyInvoicing, settingToRefresh);
        }

        /// <inheritdoc />
        public async Task ClearSettings()
        {
            //always keep order confirmation setting
            //always keep show app update info setting
        }

        public async Task<bool> ShouldSendInvoice(Order order)
        {
            // The database is read only when the order holds something other than stripes charging
            // products. For example, an order with only a top-up sale gives true without a lookup.
            // An order with a regular ticket depends on the invoicing entry, and a missing entry
            // gives false.
            var sendInvoice = OnlyStripesChargingProductInOrder(order);

            if (!sendInvoice)
            {
                var invoicingSetting = await GetSetting(SettingProperty.Invoicing);
                sendInvoice = invoicingSetting != null && invoicingSetting.IsUsed;
            }

            return sendInvoice;
        }

        private bool OnlyStripesChargingProductInOrder(Order order)
        {
            var productIdentExternalList = order.Sales.Select(s => s.Product.IdentExternal);
            // Starts true, so an order with no sales, or only sales without a product, counts as
            // stripes-only and gets an invoice.
            var shopProductsExists = true;

            foreach (var sale in order.Sales)
            {
                // A sale without a product is ignored rather than treated as some other kind of
                // product.
                if (sale.Product == null)
                    continue;

                // The tariff version is resolved by the product service first, then matched
                // together with the Pv id against the product presentation's tariffs.
                var possibleTariffVersion = _productService.GetPossibleTariffVersion(
                    sale.Product.Pv,
                    sale.Product.Tariffversion);

                var productPresentationTariff = _productService.ProductPresentation.Tariffs.FirstOrDefault(
                    t => t.Id == sale.Product.Pv && t.Version == possibleTariffVersion);

                var guthabenProdukte = productPresentationTariff?.GuthabenProdukte;
                // A sale counts as stripes charging only if its tariff is found and one of the
                // tariff's GuthabenProdukte has a Gattung equal to the product's IdentExternal.
                if (guthabenProdukte != null && guthabenProdukte.Any(g => g.Gattung == sale.Product.IdentExternal))
                    continue;

                //There are other products than stripes charging products
                shopProductsExists = false;
                // The first sale that does not match decides the result, so the remaining sales
                // are not checked.
                break;
            }

            return shopProductsExists;
        }

        private string GetSettingDbKey(SettingProperty settingProperty)
        {
            var dbKey = "";

            switch (settingProperty)
            {
                case SettingProperty.OrderConfirmation:
                    dbKey = _configuration.GetValue<string>(CommonConfigValues.SettingsOrderConfirmationDbKey);
                    break;

                case SettingProperty.Invoicing:
                    dbKey = _configuration.GetValue<string>(CommonConfigValues.SettingsInvoicingDbKey);
                    break;

                case SettingProperty.ShowAppUpdateInfo:
                    dbKey = _configuration.GetValue<string>(CommonConfigValues.SettingsShowAppUpdateInfoDbKey);
                    break;

                default:
                    // Any unlisted enum value throws, and the exception passes up through
                    // GetSetting and ClearInvoicingSetting.
                    throw new ArgumentOutOfRangeException(nameof(settingProperty), settingProperty, null);
            }

            return dbKey;
        }
        #endregion Methods

        
    }
}
