/*
 * Shows the purchase details of one ticket from the history and lets the user mark it as a
 * favourite, buy it again or request an invoice. Setting Ticket builds the whole list of rows at
 * once: a header, a label/value block and action buttons. When presentation completes, missing
 * product identifiers are loaded from the order through the web API, a product item is built from
 * them, and the favourite icon and buy-again button are enabled from that product item. The
 * favourite command and the dismiss handler share the _productItem and _favouriteStateChanged
 * fields. Dismissing cancels pending loads and refreshes the relational ticket shop's favourite
 * state only if a toggle succeeded.
 */
using Ralranor.Api.Core.Extensions;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.ProductPresentation.ProductDialog;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.ProductPresentation.ProductPresentation;
using Ralranor.App.Common.Services;
using Ralranor.App.Common.SpecialTickets;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.ViewModels.RelationalTicketShop;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.UserTracking;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.TicketingApp.ProductService;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.WebApi;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Ralranor.App.Common.ViewModels
{
    /// <summary>
    /// Holds the images and button styles that the view model reads when it builds the header and
    /// the buttons.
    /// </summary>
    public class SingleTicketHistoryViewModelConfig
    {
        public IImage FavouriteImageActive { get; set; }
        public IImage FavouriteImage { get; set; }
        /// <summary>
        /// Defaults to the buy-action colours unless the host overrides it.
        /// </summary>
        public ButtonColorsModel BuyAgainButtonStyle { get; set; } = ButtonColorsModel.BUY_ACTION;
        public ButtonColorsModel InvoiceButtonStyle { get; set; } = ButtonColorsModel.DEFAULT;
    }

    /// <summary>
    /// The Ticket must be assigned before the view is presented, because the presentation handler
    /// reads _ticket.WalletItem without first checking _ticket.
    /// </summary>
    public class SingleTicketHistoryViewModel : MenuViewModel, ISingleTicketHistoryViewModel
    {
        /// <summary>
        /// Used for the valid-from and validity-end rows: abbreviated weekday, day.month.year, then
        /// 24-hour time, for example "ddd, dd.MM.yyyy - HH:mm". The weekday name depends on the
        /// current culture.
        /// </summary>
        protected const string DateFormat = "ddd, dd.MM.yyyy - HH:mm";
        private readonly SingleTicketHistoryViewModelConfig _config;
        private readonly IFavouriteTicketsService _favouriteTicketsService;
        private readonly IFeatureFlags _featureFlags;
        private readonly ICommonProductService _productService;
        private readonly ITicketItemHelper _ticketItemHelper;
        /// <summary>
        /// Cancelled on dismiss, so awaits wrapped with its token end in the TaskCanceledException
        /// caught in OnNotifyPresentationCompletedAsync.
        /// </summary>
        private readonly CancellationTokenSource _abortTasksCancellationTokenSource;
        private readonly IVasWebApi _webApi;
        private readonly IGlobalCommands _globalCommands;
        /// <summary>
        /// Becomes true after the first successful add or remove and then stays true. It decides
        /// whether the ticket shop is refreshed on dismiss.
        /// </summary>
        private bool _favouriteStateChanged;
        /// <summary>
        /// Stays null until OnNotifyPresentationCompletedAsync builds it. While it is null, the
        /// favourite command, buy-again and header icon do nothing.
        /// </summary>
        private ProductItem _productItem;
        private readonly SingleTicketHistoryHeaderMenuItem _headerItem;
        private TicketHistoryModel _ticket;
        public StyledButtonMenuItem BuyAgainButton { get; }
        public StyledButtonMenuItem InvoiceButton { get; }
        /// <summary>
        /// Assigning a value also rebuilds MenuItems through SetupTicketDetails, so the value needs
        /// a WalletItem with LayoutData.
        /// </summary>
        public TicketHistoryModel Ticket
        {
            get { return _ticket; }
            set { _ticket = value; SetupTicketDetails(); }
        }
        public NavigationBarModel NavigationBarModel { get; }

        public SingleTicketHistoryViewModel(ICoreApp coreApp,
                                            ITicketItemHelper ticketItemHelper,
                                            SingleTicketHistoryViewModelConfig singleTicketHistoryViewModelConfig,
                                            IFavouriteTicketsService favouriteTicketsService,
                                            ICommonProductService commonProductService,
                                            IFeatureFlags featureFlags,
                                            IVasWebApi vasWebApi,
                                            IGlobalCommands globalCommands)
            : base(coreApp)
        {
            _ticketItemHelper = ticketItemHelper;
            _config = singleTicketHistoryViewModelConfig;
            _favouriteTicketsService = favouriteTicketsService;
            _productService = commonProductService;
            _featureFlags = featureFlags;            
            _webApi = vasWebApi;
            _globalCommands = globalCommands;

            _abortTasksCancellationTokenSource = new CancellationTokenSource();

            // Both buttons use the item background so they blend into the list. Their titles and
            // commands are set later in ProvideTicketActions.
            BuyAgainButton = new StyledButtonMenuItem(coreApp, _config.BuyAgainButtonStyle)
            {
                BackgroundColor = CommonColor.SingleTicketHistoryItemBackground
            };

            InvoiceButton = new StyledButtonMenuItem(coreApp, _config.InvoiceButtonStyle)
            {
                BackgroundColor = CommonColor.SingleTicketHistoryItemBackground
            };

            // The favourite icon starts collapsed and unfilled. OnNotifyPresentationCompletedAsync
            // shows it only once a usable product item exists.
            _headerItem = new SingleTicketHistoryHeaderMenuItem
            {
                BackgroundColor = CommonColor.SingleTicketHistoryItemBackground,
                FavoriteImage = _config?.FavouriteImage,
                FavoriteImageColor = CommonColor.SingleTicketHistoryFavouriteImage,
                FavoriteImageVisibility = VisibilityState.Collapsed,
                FavoriteImageHint = global::Ralranor.App.Module.Ticketing.Text.ICON_ADD_FAVOURITE_HINT,
                TitleColor = CommonColor.SingleTicketHistoryHeader,
                SubtitleColor = CommonColor.SingleTicketHistoryDetail
            };

            // Toggles the favourite. It asks the service whether the product is already a
            // favourite, deletes the entry if one is found and otherwise adds the product. Only a
            // Success result flips the header state.
            _headerItem.FavoriteImageCommand = new AsyncCommand(async () => 
            {
                if (_favouriteTicketsService != null && _productItem != null && _config != null)
                {
                    (bool favouriteTicketFound, FavouriteTicket favouriteProduct) = await _favouriteTicketsService.CheckIfProductIsAlreadyFavourite(_productItem);
                    bool success;

                    if (favouriteTicketFound && favouriteProduct != null)
                    {
                        FavouriteTicketServiceResult deletionResult = await _favouriteTicketsService.DeleteFavouriteTicketAsync(favouriteProduct);
                        success = deletionResult == FavouriteTicketServiceResult.Success;
                    }
                    else
                    {
                        FavouriteTicketServiceResult deletionResult = await _favouriteTicketsService.AddToFavouriteTicketsAsync(_productItem);
                        success = deletionResult == FavouriteTicketServiceResult.Success;
                    }

                    // Keeps a true value once set. For example, a successful add followed by a
                    // failed remove still leaves the flag true.
                    _favouriteStateChanged = _favouriteStateChanged ? _favouriteStateChanged : success;

                    if (success)
                    {
                        // Each of the three header properties is flipped by comparing it with its
                        // inactive value. Any value other than the inactive one switches back to
                        // inactive, so image, hint and colour stay paired.
                        _headerItem.FavoriteImage = Equals(_headerItem.FavoriteImage, _config.FavouriteImage) ? 
                                                    _config.FavouriteImageActive : 
                                                    _config.FavouriteImage;

                        _headerItem.FavoriteImageHint = Equals(_headerItem.FavoriteImageHint, global::Ralranor.App.Module.Ticketing.Text.ICON_ADD_FAVOURITE_HINT) ? 
                                                        global::Ralranor.App.Module.Ticketing.Text.ICON_REMOVE_FAVOURITE_HINT : 
                                                        global::Ralranor.App.Module.Ticketing.Text.ICON_ADD_FAVOURITE_HINT;
                        
                        _headerItem.FavoriteImageColor = Equals(_headerItem.FavoriteImageColor, CommonColor.SingleTicketHistoryFavouriteImage) ?
                                                        CommonColor.SingleTicketHistoryFavouriteImageActive : 
                                                        CommonColor.SingleTicketHistoryFavouriteImage;
                    }
                }
            });

            // The back button dismisses this dialog through the presenter.
            NavigationBarModel = new NavigationBarModel
            {
                LeftButtonCommand = new AsyncCommand(async () =>
                {
                    await Presenter.DismissDialogAsync(this);
                }),
                LeftButtonImage = CommonImageRessource.ICON_NAV_BACK
            };
        }

        protected override async Task<bool> OnNotifyDismissAsync()
        {
            // Cancelling first stops pending order and product loads before the shop is refreshed.
            _abortTasksCancellationTokenSource?.Cancel();
            
            var relationalTicketsViewModel = CoreApp.GetService<IRelationalTicketShopViewModel>();
            // The shop view model is looked up at dismiss time. Its favourite flags are reloaded
            // only when a toggle here succeeded, which avoids a refresh when nothing changed.
            if (relationalTicketsViewModel != null && _favouriteStateChanged)
            {
                await relationalTicketsViewModel.UpdateProductItemsFavouriteStatus();
            }
            
            return true;
        }

        protected override async Task OnNotifyPresentationCompletedAsync()
        {
            // Base handling runs before the product data is loaded.
            await base.OnNotifyPresentationCompletedAsync();

            try
            {

                // Product data is loaded only for a ticket that has a wallet item and is not
                // cancelled, refunded or blocked. For other tickets this handler does not assign
                // _productItem.
                if ((_ticket.WalletItem != null) && !_ticket.WalletItem.IsCancelled && !_ticket.WalletItem.IsRefunded &&
                   _ticket.WalletItem.TicketStatus != Module.VasWebApi.Models.ProductSearch.TicketStatus.Blocked)
                {
                    // The product can only be built with both a price level and the GattungsId. If
                    // either one is blank, the order is fetched to fill them in.
                    if (string.IsNullOrWhiteSpace(_ticket.WalletItem?.PriceLevelId) || string.IsNullOrWhiteSpace(_ticket.WalletItem?.GattungsId))
                    {
                        var orderResponse = await _webApi.GetOrder(_ticket.WalletItem.OrderNumber).WaitWithCancellation(_abortTasksCancellationTokenSource.Token);

                        if (orderResponse.Success && orderResponse.Content != null)
                        {
                            // Picks the sale whose ReceiptReferenceNumber matches this ticket. If
                            // no sale matches, the wallet item is left unchanged.
                            var sale = orderResponse.Content.Sales.FirstOrDefault(s => s.ReceiptReferenceNumber == _ticket.WalletItem.ReceiptReferenceNumber);

                            if (sale != null)
                            {
                                _ticket.WalletItem.PriceLevelId = sale.Product.Price.PriceLevelIdent;
                                _ticket.WalletItem.GattungsId = sale.Product.IdentExternal;
                                _ticket.WalletItem.TariffId = sale.Product.Pv;
                                // The tariff version is not copied directly.
                                // GetPossibleTariffVersion derives it from the product's Pv and
                                // its reported Tariffversion.
                                _ticket.WalletItem.TariffVersion = _productService.GetPossibleTariffVersion(sale.Product.Pv, sale.Product.Tariffversion);
                                _ticket.WalletItem.MaxEntitlements = sale.Product.EntitlementQuantity;
                                // Each start or destination id prefers the product's own relation
                                // and falls back to the tariff point relation, then to "". For
                                // example, an empty Relation.From.Station.Ident with a
                                // TariffPointStart station ident "A" gives "A"; if both are
                                // missing the result is "".
                                _ticket.WalletItem.StartStationId = string.IsNullOrWhiteSpace(sale.Product.Relation?.From?.Station?.Ident)
                                                                  ? sale.TariffPointRelation?.TariffPointStart?.Station?.Ident ?? ""
                                                                  : sale.Product.Relation?.From?.Station?.Ident;
                                _ticket.WalletItem.StartTariffZoneId = string.IsNullOrWhiteSpace(sale.Product.Relation?.From?.Tariffzone?.Ident)
                                                                     ? sale.TariffPointRelation?.TariffPointStart?.Tariffzone?.Ident ?? ""
                                                                     : sale.Product.Relation?.From?.Tariffzone?.Ident;
                                _ticket.WalletItem.DestStationId = string.IsNullOrWhiteSpace(sale.Product.Relation?.To?.Station?.Ident)
                                                                 ? sale.TariffPointRelation?.TariffPointEnd?.Station?.Ident ?? ""
                                                                 : sale.Product.Relation?.To?.Station?.Ident;
                                _ticket.WalletItem.DestTariffZoneId = string.IsNullOrWhiteSpace(sale.Product.Relation?.To?.Tariffzone?.Ident)
                                                                    ? sale.TariffPointRelation?.TariffPointEnd?.Tariffzone?.Ident ?? ""
                                                                    : sale.Product.Relation?.To?.Tariffzone?.Ident;
                            }
                        }
                    }

                    // Only a null GattungsId skips creation here. An empty id, left when no sale
                    // matched, is still passed to CreateProductItem.
                    if (_ticket.WalletItem.GattungsId != null)
                    {
                        _productItem = await _productService.CreateProductItem(_ticket.WalletItem.PriceLevelId, _ticket.WalletItem.GattungsId, _ticket.WalletItem).WaitWithCancellation(_abortTasksCancellationTokenSource.Token);
                    }
                }

                // A blocked ticket shows neither the favourite icon nor buy-again. For cancelled
                // or refunded tickets this block runs, but _productItem was not assigned above.
                if (_ticket.WalletItem.TicketStatus != Module.VasWebApi.Models.ProductSearch.TicketStatus.Blocked)
                {
                    // Sets the header's initial favourite state from the service, so a later
                    // toggle starts from the stored state rather than the constructor default.
                    if ((_favouriteTicketsService != null) && (_productItem != null) && (_config != null))
                    {
                        (bool favouriteTicketFound, FavouriteTicket favouriteProduct) = await _favouriteTicketsService.CheckIfProductIsAlreadyFavourite(_productItem).WaitWithCancellation(_abortTasksCancellationTokenSource.Token);
                        _headerItem.FavoriteImageColor = favouriteTicketFound ? CommonColor.SingleTicketHistoryFavouriteImageActive : CommonColor.SingleTicketHistoryFavouriteImage;
                        _headerItem.FavoriteImageHint = favouriteTicketFound ? global::Ralranor.App.Module.Ticketing.Text.ICON_REMOVE_FAVOURITE_HINT : global::Ralranor.App.Module.Ticketing.Text.ICON_ADD_FAVOURITE_HINT;
                        _headerItem.FavoriteImage = favouriteTicketFound ? _config.FavouriteImageActive : _config.FavouriteImage;
                    }

                    if (_productItem != null)
                    {
                        // The favorite item is only visible when the product item contains all required parameters
                        // Otherwise it can not be used to buy the product again via ProductDisplay
                        if (_productItem.AllParametersSet || _productItem.AllAutomaticParametersFilled)
                        {
                            _headerItem.FavoriteImageVisibility = VisibilityState.Visible;

                            // BuyAgainButton was configured but left out of the list by
                            // ProvideTicketActions. When the feature flag is set, it is made
                            // visible here and appended to the data source that SetupTicketDetails
                            // created.
                            if (_featureFlags.HasBuyAgainButton)
                            {
                                BuyAgainButton.IsVisible = VisibilityState.Visible;
                                MenuItems.Add(BuyAgainButton);
                            }
                        }
                    }
                }
            }
            catch (TaskCanceledException)
            {
                // Ignore silently.
            }
        }

        /// <summary>
        /// Opens the product display for the same product. It finds the product group type from the
        /// item's group, tariff id and tariff version, and silently does nothing if no group type
        /// is found.
        /// </summary>
        private async Task BuyAgain()
        {
            if (_productItem != null)
            {
                ProductGroupType productGroupType = _productService.FindProductGroupType(_productItem.ProductGroupId, _productItem.TariffId, _productItem.TariffVersion);

                if (productGroupType != null)
                {
                    // Builds the group with a count of 1 and the default presentation type, using
                    // the existing product item as its preset.
                    var productGroup = new ProductGroupTypeModel(CoreApp, productGroupType, _productItem.TariffId, _productItem.TariffVersion,
                        1, ProductPresentationGroupType.Default, _productItem);

                    var productDisplay = CoreApp.GetService<IProductDisplayViewModel>();
                    // Marks the visit as a buy-again page. It also hands over the priced products
                    // already attached to the item, so the display does not have to search for
                    // them.
                    productDisplay.Setup(productGroup, _productItem, false, false, ProductPageVisitType.BuyAgainPage);
                    productDisplay.WebApiProducts = _productItem.ProductRelationContainer?.PricedProducts;

                    await Presenter.PresentDialogAsync(productDisplay);
                }
            }
        }

        private async Task SendInvoice()
        {
            // Requests the invoice for this ticket's order number in the currency taken from its
            // layout data.
            await _globalCommands.SendInvoice(this, _ticket.WalletItem.OrderNumber, _ticket.WalletItem.LayoutData.CurrencyCode);
        }

        /// <summary>
        /// Yields the detail rows for an active ticket. The area, start, destination and price rows
        /// appear only when their text is not blank; valid-from, validity-end and ID number always
        /// appear. Subclasses can override it to change the rows.
        /// </summary>
        protected virtual IEnumerable<MenuItem> ProvideTicketInfoItems(LabelValueColorsModel labelValueColors)
        {
            if (!string.IsNullOrWhiteSpace(_ticket.WalletItem.LayoutData.DruckPreisstufe))
            {
                yield return new StyledLabelValueMenuItem(labelValueColors)
                {
                    Title = GetResString(global::Ralranor.App.Module.Ticketing.Text.LBL_PARAMTITLE_AREA),
                    SubTitle = _ticket.WalletItem.LayoutData.DruckPreisstufe,
                    ShowDivider = true
                };
            }

            // The first stop name takes precedence over the travel origin. If both are blank, no
            // start row is produced.
            string stationName = !string.IsNullOrWhiteSpace(_ticket.WalletItem.LayoutData.FirstStopName)
                ? _ticket.WalletItem.LayoutData.FirstStopName
                : _ticket.WalletItem.LayoutData.TravelOrigin;

            if (!string.IsNullOrWhiteSpace(stationName))
            {
                yield return new StyledLabelValueMenuItem(labelValueColors)
                {
                    Title = GetResString(global::Ralranor.App.Module.Ticketing.Text.START_STATION),
                    SubTitle = stationName,
                    ShowDivider = true
                };
            }

            if (!string.IsNullOrWhiteSpace(_ticket.WalletItem.LayoutData.TravelDestination))
            {
                yield return new StyledLabelValueMenuItem(labelValueColors)
                {
                    Title = GetResString(global::Ralranor.App.Module.Ticketing.Text.DESTINATION_STATION),
                    SubTitle = _ticket.WalletItem.LayoutData.TravelDestination,
                    ShowDivider = true
                };
            }

            if (!string.IsNullOrWhiteSpace(_ticket.PriceString))
            {
                yield return new StyledLabelValueMenuItem(labelValueColors)
                {
                    Title = GetResString(global::Ralranor.App.Module.Ticketing.Text.PRICE),
                    SubTitle = _ticket.PriceString,
                    ShowDivider = true
                };
            }

            yield return new StyledLabelValueMenuItem(labelValueColors)
            {
                Title = GetResString(global::Ralranor.App.Module.Ticketing.Text.LBL_PARAMTITLE_VALID_FROM),
                SubTitle = _ticket.Begin.ToString(DateFormat),
                ShowDivider = true
            };

            yield return new StyledLabelValueMenuItem(labelValueColors)
            {
                Title = GetResString(global::Ralranor.App.Module.Ticketing.Text.VALIDITY_END),
                SubTitle = _ticket.ExpirationDate.ToString(DateFormat),
                ShowDivider = true
            };

            yield return new StyledLabelValueMenuItem(labelValueColors)
            {
                Title = GetResString(global::Ralranor.App.Module.Ticketing.Text.ID_NUMBER),
                SubTitle = _ticket.WalletItem.LayoutData.TicketId,
                ShowDivider = true
            };
        }

        /// <summary>
        /// Rebuilds the header text and replaces MenuItems with a new data source. Any items added
        /// to the previous source are discarded, so presentation-time additions must happen after
        /// this runs.
        /// </summary>
        private void SetupTicketDetails()
        {
            // The purchase date is shown with day precision only. Without a date the subtitle is
            // cleared.
            _headerItem.SubTitle = _ticket.WalletItem.LayoutData.PurchaseDate.HasValue
                ? string.Format(GetResString(global::Ralranor.App.Module.Ticketing.Text.BOUGHT_AT_FORMAT), _ticket.WalletItem.LayoutData.PurchaseDate.Value.ToString("dd.MM.yyyy"))
                : null;

            // A cancelled ticket uses the ticket's own Title instead of the name built from layout
            // data.
            if (!_ticket.WalletItem.IsCancelled) 
            { 
                _headerItem.Title = _ticketItemHelper.GetTicketHistoryProductName(_ticket.WalletItem.LayoutData, true);
            }
            else
            {
                _headerItem.Title = _ticket.Title;
            }

            List<MenuItem> menuItems = new List<MenuItem>();
            List<MenuItem> allItems = new List<MenuItem>();

            LabelValueColorsModel labelValueColors = new LabelValueColorsModel
            {
                BackgroundColor = CommonColor.SingleTicketHistoryItemBackground,
                DividerColor = CommonColor.SingleTicketHistoryItemDivider,
                LabelColor = CommonColor.SingleTicketHistoryItemHeader,
                ValueColor = CommonColor.SingleTicketHistoryItemDetail
            };

            // Refunded tickets still get the detail rows; cancelled or blocked tickets get only
            // the order number and state rows.
            if (!_ticket.WalletItem.IsCancelled && _ticket.WalletItem.TicketStatus != Module.VasWebApi.Models.ProductSearch.TicketStatus.Blocked)
            {
                menuItems.AddRange(ProvideTicketInfoItems(labelValueColors));
            }

            menuItems.Add(
                new StyledLabelValueMenuItem(labelValueColors)
                {
                    Title = GetResString(global::Ralranor.App.Module.Ticketing.Text.ORDER_NUMBER),
                    SubTitle = _ticket.WalletItem.OrderNumber.ToString(),
                    ShowDivider = true
                });

            // The state row uses refunded first, then blocked, then cancelled. For example, a
            // ticket that is both refunded and blocked shows REFUNDED.
            if (_ticket.WalletItem.IsRefunded || _ticket.WalletItem.IsCancelled || _ticket.WalletItem.TicketStatus == Module.VasWebApi.Models.ProductSearch.TicketStatus.Blocked)
            {
                menuItems.Add(
                    new StyledLabelValueMenuItem(labelValueColors)
                    {
                        Title = GetResString(global::Ralranor.App.Module.Ticketing.Text.STATE),
                        SubTitle = _ticket.WalletItem.IsRefunded ? GetResString(global::Ralranor.App.Module.Ticketing.Text.REFUNDED)
                        : _ticket.WalletItem.TicketStatus == Module.VasWebApi.Models.ProductSearch.TicketStatus.Blocked ? GetResString(global::Ralranor.App.Module.Ticketing.Text.BLOCKED)
                                                : GetResString(global::Ralranor.App.Module.Ticketing.Text.ORDER_CANCELLED),
                        ShowDivider = true
                    });
            }

            var ticketInfoItem = new LabelValueListMenuItem
            {
                Items = menuItems,
                BackgroundColor = CommonColor.SingleTicketHistoryItemBackground
            };

            // Final order: a 40-unit spacer, the header, the detail block, a background-coloured
            // placeholder, then the action buttons.
            allItems.Add(
                new StyledPlaceholderMenuItem(CoreApp)
                {
                    Spacing = 40f
                }
            );
            allItems.Add(_headerItem);
            allItems.Add(ticketInfoItem);
            allItems.Add(
                new StyledPlaceholderMenuItem(CoreApp, new PlaceholderItemColorsModel { BackgroundColor = CommonColor.SingleTicketHistoryItemBackground })
            );
            // AddRange enumerates ProvideTicketActions fully, so the buy-again configuration at
            // the end of that iterator also runs here.
            allItems.AddRange(ProvideTicketActions());

            MenuItems = new InMemoryDataSource<MenuItem>(allItems);
        }

        /// <summary>
        /// Iterator that sets up both buttons only for tickets that are not cancelled, refunded or
        /// blocked. It yields only the invoice button, and only when the helper allows one for this
        /// wallet item. Subclasses can override it.
        /// </summary>
        protected virtual IEnumerable<MenuItem> ProvideTicketActions()
        {
            if (!_ticket.WalletItem.IsCancelled && !_ticket.WalletItem.IsRefunded && _ticket.WalletItem.TicketStatus != Module.VasWebApi.Models.ProductSearch.TicketStatus.Blocked)
            {
                InvoiceButton.Title = GetResString(global::Ralranor.App.Module.Ticketing.Text.GET_INVOICE);

                // The command is passed the button itself as well as the action.
                InvoiceButton.ButtonCommand = new AsyncCommand(InvoiceButton, async () =>
                {
                    await SendInvoice();
                });

                if (_ticketItemHelper.HasInvoiceButton(_ticket.WalletItem))
                {
                    yield return InvoiceButton;
                }

                // BuyAgainButton is prepared but not yielded and stays collapsed.
                // OnNotifyPresentationCompletedAsync adds it once the product item is known to be
                // complete.
                BuyAgainButton.TestAutomationId = "BuyAgainButton";
                BuyAgainButton.Title = GetResString(global::Ralranor.App.Module.Ticketing.Text.BUY_AGAIN);
                BuyAgainButton.ButtonCommand = new AsyncCommand(BuyAgainButton, async () =>
                {
                    await BuyAgain();
                });
                BuyAgainButton.IsVisible = VisibilityState.Collapsed;
            }
        }
    }
}
