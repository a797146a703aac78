/*
 * Declares a ticket shop screen contract for a relation between a start and a destination, each
 * given as a station and as a tariff zone. Callers set the endpoints with InitializeTariffPoints
 * and present products through the asynchronous display methods. The remaining members are
 * visibilities, images, texts, colors and commands for binding, and IBackableViewModel adds back
 * navigation.
 */
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.Models;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Common.ViewModels.RelationalTicketShop
{
    public interface IRelationalTicketShopViewModel : IViewModel, INotifyPropertyChanged, IBackableViewModel
    {
        RelationTicketShopViewModelConfig Config { get; set; }

        /// <summary>
        /// Start, destination and both zones are read-only here, so InitializeTariffPoints is the
        /// way this contract gives to set all four together.
        /// </summary>
        Station StartPoint { get; }

        Station DestinationPoint { get; }

        TariffZone StartZone { get; }

        TariffZone DestinationZone { get; }

        bool IsTabEmbeddedRelationalTicketShopVm { get; set; }

        VisibilityState BackButtonVisibility { get; set; }

        VisibilityState EditVisibility { get; set; }

        VisibilityState SwapButtonVisibility { get; set; }

        VisibilityState LoadingProductsIndicatorVisibility { get; set; }

        VisibilityState NoProductsVisibility { get; set; }

        VisibilityState ShoppingCartVisibility { get; }

        /// <summary>
        /// Each filter entry is a named tuple of product group type, string key and date. The
        /// element names are visible to callers but are not part of the type, so any three-element
        /// tuple of the same types fits.
        /// </summary>
        IEnumerable<(ProductGroupType type, string key, DateTime date)> ProductFilter { get; set; }

        /// <summary>
        /// startSearch defaults to false, so callers that omit it get false. Callers that need a
        /// search as part of setting the endpoints must pass true explicitly.
        /// </summary>
        void InitializeTariffPoints(Station start, Station destination, TariffZone startZone, TariffZone destinationZone, bool startSearch = false);

        /// <summary>
        /// The two list overloads differ only in element type, so a bare null argument needs a cast
        /// to pick one. The PricedProduct overload also takes an optional departure date that
        /// defaults to null.
        /// </summary>
        Task DisplayProducts(List<ProductItem> productItems);

        Task DisplayProducts(List<PricedProduct> products, DateTime? departureDate = null);

        Task DisplayProductGroup(
            ProductPresentationGroup groupProductPresentationGroup,
            IEnumerable<PricedProduct> groupProducts,
            DateTime? departureDate = null);

        Task UpdateProductItemsFavouriteStatus();

        ICommand AddItemToShoppingCartCommand { get; }

        ICommand BuyTicketCommand { get; }

        ICommand ChangePayMethodCommand { get; }

        ICommand EditCommand { get; }

        ICommand OpenShoppingCartCommand { get; }

        ICommand SearchDestinationPointCommand { get; }

        ICommand SearchStartPointCommand { get; }

        ICommand SwapStartingAndDestinationStationCommand { get; }

        void ClearProducts();

        IDataSource AvailableProducts { get; }

        IImage BackgroundImage { get; }

        IImage DestinationImage { get; }

        IImage EditImage { get; }

        IImage ShoppingCartImage { get; }

        IImage StartImage { get; }

        IImage SwapImage { get; }

        IImage TabIconResourceActive { get; }

        IImage TabIconResourceInactive { get; }

        ITextResource DestinationStationHeader { get; }

        string DestinationStationTestAutomationId { get; }

        string DestinationStationText { get; }

        string NoProducts { get; set; }

        ITextResource StartStationHeader { get; }

        string StartStationTestAutomationId { get; }

        string StartStationText { get; }

        ITextResource TabText { get; }

        IColor DestinationStationTextColor { get; }

        IColor EditImageNavBarColor { get; }

        IColor ShoppingCartImageColor { get; }

        IColor StartStationTextColor { get; }

        IColor SwapImageColor { get; }

        IColor TicketInfoIconColor { get; }

        IColor TypedLocationImageColor { get; }

        IColor PayMethodEditImageColor { get; }

        SimpleTextInputColorsModel DestinationStationInputColors { get; }

        SimpleTextInputColorsModel StartStationInputColors { get; }

        bool ShowEmptyRelationImage { get; }

        InfoItemColorsModel InfoItemColors { get; }

        Task InitializeFromDeepLink();
    }
}
