/*
 * Declares the contract of the view model behind the product dialog. One of three Setup overloads
 * prepares it with a product item, a product group, a shopping cart view model or a station. It
 * exposes the product, its parameters, the pay method and priced products for binding. It offers
 * commands and async methods for buying, adding to the shopping cart, changing the activation
 * count, and toggling the favourite and ticket info states. Most members are read-only
 * presentation values such as colors, images, text resources, visibility states and test
 * automation ids. The settable ones let a caller push state in, such as Parameters,
 * CurrentPayMethod, WebApiProducts and the discount information fields.
 */
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Payment;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.ProductPresentation.ProductPresentation;
using Ralranor.App.Common.ShoppingCart;
using Ralranor.App.Common.ViewModels.ShoppingCart;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Core.UserTracking;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.Api.Core.Contracts;

using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ralranor.App.Common.ProductPresentation.ProductDialog
{
    public interface IProductDisplayViewModel : IViewModel
    {
        /// <summary>
        /// Settable as a whole, so a caller can replace the entire parameter set;
        /// OnParametersChanged, declared further down, takes no arguments and returns a plain Task.
        /// </summary>
        IDataSource<IProductParameterApp> Parameters { get; set; }

        /// <summary>
        /// Takes the ProductItem as an argument even though the view model also exposes a
        /// ProductItem property, so the caller decides which item is passed; BuyTicket below has
        /// the same shape.
        /// </summary>
        Task AddItemToShoppingCart(ProductItem productItem);

        Task BuyTicket(ProductItem productItem);

        ButtonColorsModel TicketPlusColors { get; }

        ButtonColorsModel TicketMinusColors { get; }

        ButtonColorsModel BuyButtonColors { get; }

        ButtonColorsModel BuyButtonColorsRelational { get; }

        ButtonColorsModel CartButtonColors { get; }

        ButtonColorsModel CartButtonColorsRelational { get; }

        IImage TicketDiscountInformationImage { get; }

        IImage ProductImage { get; }

        IImage AddCartButtonImg { get; }

        IImage ShoppingCartIconId { get; }

        IImage ShoppingCartImage { get; }

        IImage TicketAmountMinusImage { get; }

        IImage TicketAmountPlusImage { get; }

        VisibilityState CurrentPayMethodVisibility { get; }

        /// <summary>
        /// Settable, unlike the read-only CurrentPayMethodLabel and CurrentPayMethodVisibility
        /// beside it.
        /// </summary>
        PayMethodModel CurrentPayMethod { get; set; }

        string CurrentPayMethodLabel { get; }

        string StripesTicketInfo { get; set; }

        string ChargeCardTypeString { get; }

        ITextResource TermsInfoText { get; }

        ITextResource PaymentMethodDescription { get; }

        ITextResource CartLabel { get; }

        ITextResource ActivationDescriptionLabel { get; }

        ITextResource ActivationLabel { get; }

        string BuyTicketButtonLabel { get; }

        string ActivatedTickets { get; }

        string TicketAmountMinusButtonTestAutomationId { get; }

        string TicketAmountPlusButtonTestAutomationId { get; }

        string BuyButtonTestAutomationId { get; }

        string CloseButtonTestAutomationId { get; }

        string InfoWidgetTestAutomationId { get; }

        string AddCartButtonTestAutomationId { get; }

        bool KeepCurrentTimeUpToDate { get; set; }

        string TicketDiscountInformation { get; set; }

        string TicketDiscountInformationTestAutomationId { get; }

        /// <summary>
        /// Read-only here, as are the three flags after it for adding to the cart and for raising
        /// or lowering the ticket amount.
        /// </summary>
        bool IsBuyingEnabled { get; }

        bool IsAddToCartEnabled { get; }

        bool IsTicketAddEnabled { get; }

        bool IsTicketSubtractEnabled { get; }

        VisibilityState TicketDiscountInformationVisibility { get; set; }

        ICommand OpenTermsInfoCommand { get; }

        VisibilityState TermsInfoVisibility { get; }

        VisibilityState TicketDiscountInformationImageVisibility { get; set; }

        ICommand BuyTicketCommand { get; }

        ICommand AddActivationCommand { get; }

        ICommand AddItemToShoppingCartCommand { get; }

        ICommand ChangePayMethodCommand { get; }

        ICommand AdditionalParameterCommand { get; }

        ICommand ParameterSelectionCommand { get; }

        /// <summary>
        /// Returns a plain Task with no value, so anything it loads can only be observed through
        /// the view model's properties; the offline flag is its only input.
        /// </summary>
        Task LoadSelectedPayMethodAsync(bool offline);

        Task OnParametersChanged();

        IColor TicketDiscountInformationTextColor { get; set; }

        IColor TicketDiscountInformationBackgroundColor { get; set; }

        IColor ShoppingCartImageColor { get; }

        IColor BackButtonColor { get; }

        ICommand FavouriteCommand { get; }

        ICommand ShoppingCartCommand { get; }

        IColor CurrentFavouriteImageColor { get; set; }

        IImage CurrentFavouriteImage { get; set; }

        ITextResource FavouriteHint { get; }

        VisibilityState ShoppingCartVisibility { get; }

        VisibilityState FavouriteVisibility { get; }

        Task UpdateFavouriteStatus();

        void UpdateTicketDiscountInformation();

        IImage TicketInfoIconClosedId { get; }

        IImage TicketInfoIconOpenId { get; }

        IImage CurrentTicketInfoImage { get; set; }

        IColor TicketInfoIconColor { get; }

        ITextResource TicketInfoIconHint { get; }

        ITextResource TicketInfoHint { get; }

        IColor PayMethodEditImageColor { get; }

        ITextResource TicketAmountMinusImageHint { get; }

        ITextResource TicketAmountPlusImageHint { get; }

        IImage EditImage { get; }

        ICommand SubtractActivationCommand { get; }

        ICommand SwitchInfoVisibility { get; }

        ITextResource TicketInfoHeader { get; }

        VisibilityState TicketInfoVisibility { get; set; }

        ProductItem ProductItem { get; }

        IEnumerable<PricedProduct> WebApiProducts { get; set; }

        /// <summary>
        /// Typed as VisibilityState rather than bool, so a view can bind it straight to the
        /// visibility of a progress element.
        /// </summary>
        VisibilityState BuyTicketCommandInProgress { get; }
        /// <summary>
        /// Takes the concrete ShoppingCartViewModel rather than an interface, and no
        /// ProductGroupTypeModel is involved in this overload.
        /// </summary>
        void Setup(
            ProductItem productItem,
            ShoppingCartViewModel shoppingCartVm);
        /// <summary>
        /// With the defaults, Setup(group, item) passes overrideStation as true, fromFavourite as
        /// false and pageVisitType as Default.
        /// </summary>
        void Setup(
            ProductGroupTypeModel productGroupTypeModel,
            ProductItem productItem,
            bool overrideStation = true,
            bool fromFavourite = false,
            ProductPageVisitType pageVisitType = ProductPageVisitType.Default);
        /// <summary>
        /// A call with only a ProductGroupTypeModel binds to this overload, because the other
        /// overload that takes a group also requires a ProductItem; station defaults to null.
        /// </summary>
        void Setup(
            ProductGroupTypeModel item,
            ProductPageVisitType pageVisitType = ProductPageVisitType.Default,
            Station station = null);

    }
}
