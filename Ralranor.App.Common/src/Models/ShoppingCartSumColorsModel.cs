/*
 * Defines the price and background colours of a shopping cart sum item, with one default instance
 * that all users of DEFAULT share.
 */
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Common.Theme;

namespace Ralranor.App.Common.Models
{
    public class ShoppingCartSumColorsModel : MenuItemColorsModel
    {
        public static ShoppingCartSumColorsModel DEFAULT = new ShoppingCartSumColorsModel();

        public IColor PriceColor { get; set; } = CommonColor.ShoppingCartSumPrice;

        public ShoppingCartSumColorsModel()
        {
            BackgroundColor = CommonColor.ShoppingCartSumItemBackground;
        }
    }
}
