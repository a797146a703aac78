/*
 * Exposes a shopping cart total and its colors for display. It formats the decimal Price into text
 * and notifies that text whenever Price is set.
 */
using Ralranor.App.Common.MenuItems.Interfaces;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;

namespace Ralranor.App.Common.MenuItems
{
    public class ShoppingCartSumMenuItem : MenuItem, IStyledMenuItem<ShoppingCartSumColorsModel>
    {
        /// <summary>
        /// A null argument, which is the default, selects ShoppingCartSumColorsModel.DEFAULT.
        /// </summary>
        public ShoppingCartSumMenuItem(ShoppingCartSumColorsModel colors = default(ShoppingCartSumColorsModel))
        {
            Colors = colors ?? ShoppingCartSumColorsModel.DEFAULT;
        }

        public ShoppingCartSumColorsModel Colors { get; set; }

        /// <summary>
        /// Read through from Colors on each access.
        /// </summary>
        public IColor BackgroundColor => Colors.BackgroundColor;

        public IColor PriceColor => Colors.PriceColor;

        private decimal _price;
        public decimal Price
        {
            get => _price;
            set
            {
                _price = value;
                OnPropertyChanged(nameof(PriceString));
            }
        }

        /// <summary>
        /// N applies the current culture's grouping and decimal digits, and the non-breaking space
        /// keeps the euro sign on the same line; for example, 1234.5 gives "1,234.50 €" under
        /// en-US.
        /// </summary>
        public string PriceString => $"{Price:N}\u00A0€";
    }
}
