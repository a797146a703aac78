/*
 * Declares async checks for a single product, for a whole shopping cart and for ticket activation,
 * each of which yields a PrePurchaseResult.
 */
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.ShoppingCart;

using System.Threading.Tasks;

namespace Ralranor.App.Common.PurchaseLogic
{
    public interface IPrePurchaseHelper
    {
        Task<PrePurchaseResult> PrePurchaseCheck(ProductItem product);

        Task<PrePurchaseResult> PrePurchaseCheck(IShoppingCart shoppingCart);

        Task<PrePurchaseResult> PreTicketActivationCheck(ProductItem product);
    }
}
