/*
 * A sold product within an order, extending IProduct with sale and receipt ids, refund links, VAT,
 * cancellation state, entitlements and an optional redeem-until time.
 */
using System;
using System.Collections.Generic;
using Ralranor.App.Module.Ticketing.Contracts.Products;

namespace Ralranor.App.Module.Ticketing.Contracts.Orders
{
    public interface ISale : IProduct
    {
        bool IsRefunded { get; }

        string RefundFor { get; }

        string SaleId { get; }

        string ReceiptReferenceNumber { get; }

        bool IsRefund { get; }

        string VAT { get; }        

        CancellationState CancellationState { get; }

        IEnumerable<IEntitlement> Entitlements { get; }

        DateTime? RedeemUntil { get; }

        string RefundForSaleId { get; }

        /// <summary>
        /// Unlike RefundFor and RefundForSaleId, this refund link can be set after the sale is
        /// built.
        /// </summary>
        string RefundForOrderId { get; set; }

        //only for util
        string ReservationNumber {get;set;}
    }
}
