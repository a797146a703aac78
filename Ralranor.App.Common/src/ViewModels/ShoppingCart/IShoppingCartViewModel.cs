/*
 * Declares a shopping cart screen contract. FillShoppingCart returns a Task of bool, and
 * LoadShoppingCartItems returns menu items synchronously. Commands cover choosing a pay method,
 * buying, and changing or deleting tickets, while labels, colors and visibility states describe
 * the buy area.
 */
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Utilities;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Ralranor.App.Common.Models;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Common.ViewModels.ShoppingCart
{
    public interface IShoppingCartViewModel : IMenuViewModel, INotifyPropertyChanged, IBackableViewModel
    {
        Task<bool> FillShoppingCart();

        List<MenuItem> LoadShoppingCartItems();

        ICommand SelectPayMethodCommand { get; }

        ICommand BuyNowCommand { get; }

        ICommand SelectTicketCommand { get; }

        ICommand AddTicketCommand { get; }

        ICommand DeleteTicketCommand { get; }

        ICommand SubtractTicketCommand { get; }

        IColor BuyButtonAdditionalLabelColor { get; }

        string CurrentPayMethodLabel { get; }

        string BuyNowButtonLabel { get; }

        VisibilityState CurrentPayMethodVisibility { get; }

        VisibilityState BuyTicketCommandInProgress { get; }

        ITextResource TermsInfoText { get; }

        ButtonColorsModel BuyNowButtonColors { get; }

        ButtonColorsModel AbortButtonColors { get; }

        bool IsBuyingEnabled { get; }

        /// <summary>
        /// This is the only settable property in the contract, so callers can switch it while every
        /// other member stays read-only.
        /// </summary>
        bool KeepCurrentTimeUpToDate { get; set; }
    }
}
