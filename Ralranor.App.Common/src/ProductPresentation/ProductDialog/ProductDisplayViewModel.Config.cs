using System.Timers;
using Newtonsoft.Json;
using Plugin.LatestVersion;
using Xamarin.Essentials;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core;
using Ralranor.Api.Core.Contracts;
namespace Ralranor.App.Common.ProductPresentation.ProductDialog
{
    using System.Diagnostics;
    using Ralranor.App.Core.Architecture;
    using static Ralranor.App.Core.Architecture.Presenter;
    using Ralranor.App.Core.BaseClasses;
    using Ralranor.App.Core.Contracts;
    using Ralranor.App.Core.Contracts.UserInterface.Style;
    using Ralranor.App.Common.Commands;
    using Ralranor.App.Common.ShoppingCart;
    using Ralranor.App.Common.Theme;
    using Ralranor.App.Common.Utilities;
    using Ralranor.App.Common.Wallet;
    using Ralranor.App.Module.Payment;
    using Ralranor.App.Module.Ticketing;
    using Ralranor.App.Module.TicketingApp;
    using ITicketStore = Ralranor.App.Core.Contracts.ITicketStore;

    /// <summary>
    /// Dialog view model for handling the ticket product display and all associated parameters.
    /// </summary>
    [DebuggerDisplay("PDVW {Title}")]
    public partial class ProductDisplayViewModel : ViewModel, IProductDisplayViewModel, IBackableViewModel
    {
    }

    /// <summary>
    /// Settings for the product display dialog: button colour sets for buy, cart and the ticket
    /// count plus and minus controls, with separate buy and cart sets for the relational case, and
    /// the two favourite icons for marked and unmarked states. Every property is a plain settable
    /// auto-property with no default, so any value not assigned stays null. Nothing in this class
    /// checks that colours or images are present, so whoever reads it must handle missing entries.
    /// The favourite pair works as a two-state switch: FavouriteImageActive for a marked favourite
    /// and FavouriteImage for an unmarked one.
    /// </summary>
    public class ProductDisplayViewModelConfig
    {
        /// <summary>
        /// Colors for the buy button view.
        /// </summary>
        public ButtonColorsModel BuyButtonColors { get; set; }

        /// <summary>
        /// Colors for the cart button view.
        /// </summary>
        public ButtonColorsModel CartButtonColors { get; set; }

        /// <summary>
        /// Relational colors for the buy button view.
        /// </summary>
        public ButtonColorsModel BuyButtonColorsRelational { get; set; }

        /// <summary>
        /// Relational colors for the cart button view.
        /// </summary>
        public ButtonColorsModel CartButtonColorsRelational { get; set; }

        /// <summary>
        /// Use the ticket plus color.
        /// </summary>
        public ButtonColorsModel TicketPlusColors { get; set; }

        /// <summary>
        /// Use the ticket minus color.
        /// </summary>
        public ButtonColorsModel TicketMinusColors { get; set; }

        /// <summary>
        /// Image for the active favourite.
        /// </summary>
        public IImage FavouriteImageActive { get; set; }

        /// <summary>
        /// Image for not marked as favourite.
        /// </summary>
        public IImage FavouriteImage { get; set; }
    }

}
