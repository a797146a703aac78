/*
 * Bundles what one purchase call needs: the product, the cart, the pay method, and flags for
 * reservations, ticketless sales and tolerating connection failures.
 */
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.ShoppingCart;
using Ralranor.App.Module.VasWebApi.Models.Shop;

namespace Ralranor.App.Common.PurchaseLogic.Models
{
    public class PurchaseParameters
    {
        public ProductItem ProductItem { get; set; }

        public IShoppingCart ShoppingCart { get; set; }

        public VasWebApiPayMethod PayMethod { get; set; }

        public bool IgnoreBadInternetConnection { get; set; }

        public bool IsReservation { get; set; }

        public object PaymentData { get; set; }

        public bool DoNotCreateTicketOnPurchase { get; set; }
    }
}
