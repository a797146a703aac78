/*
 * Records a missing entitlement: its last request time, order and receipt reference numbers, and
 * tariff point relation.
 */
using System;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;

namespace Ralranor.App.Common.Wallet
{
    public class MissingEntitlement
    {
        public DateTime LastRequest { get; set; }
        public long OrderNumber { get; set; }
        public string ReceiptReferenceNumber { get; set; }

        public TariffPointRelationDomainModel TariffPointRelation { get; set; }
    }
}
