/*
 * Data carrier for one order: its number, optional product count and total, cancellation state,
 * sale time, pay method, sales, billing and shipping address idents, and an error flag, message
 * and number.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Ralranor.App.Module.VasWebApi.Contracts;

namespace Ralranor.App.Module.VasWebApi.Models.ProductSearch
{
    public class Order
    {
        public Order()
        {

        }

        /// <summary>
        /// Sets only the two address idents; all other properties keep their defaults.
        /// </summary>
        public Order(string billingAddressIdent, string shippingAddressIdent)
        {
            BillingAddressIdent = billingAddressIdent;
            ShippingAddressIdent = shippingAddressIdent;
        }

        public long OrderNumber { get; set; }
        /// <summary>
        /// Count and total are nullable, so an order can leave them absent instead of reporting
        /// zero.
        /// </summary>
        public int? NumberOfProducts { get; set; }
        public decimal? TotalAmount { get; set; }
        [JsonProperty(ItemConverterType = typeof(TolerantEnumConverter))]
        public CancellationStateEnum CancellationState { get; set; }
        public DateTime TimeOfSale { get; set; }
        public Shop.VasWebApiPayMethod PayMethod { get; set; }
        public IEnumerable<Sale> Sales { get; set; }
        public string BillingAddressIdent { get; set; }
        public string ShippingAddressIdent { get; set; }
        public bool Error { get; set; }
        public string ErrorMessage { get; set; }
        public int ErrorNumber { get; set; }
    }
}
