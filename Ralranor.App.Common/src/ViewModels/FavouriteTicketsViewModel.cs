/*
 * Shows the user's saved favourite tickets as a menu list and lets them open one in a product
 * detail dialog, delete one, or delete them all. SetupDataSource rebuilds the shared _menuItems
 * list from a sequence of tickets. The list ends with a delete-all button when there are tickets,
 * or holds only an info text when there are none. The InMemoryDataSource wraps that same list and
 * routes single deletions to DeleteItemTask. Opening a ticket relies on FavouriteTicketsList,
 * whose tuples supply the product group type. After a successful delete, the relational ticket
 * shop view model is asked to refresh its favourite flags.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.ProductPresentation;
using Ralranor.App.Common.ProductPresentation.ProductPresentation;
using Ralranor.App.Common.ProductPresentation.ProductDialog;
using Ralranor.App.Common.SpecialTickets;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Common.ViewModels.RelationalTicketShop;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.UserTracking;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.UITest.Shared;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ICommand = Ralranor.App.Core.Contracts.ICommand;


namespace Ralranor.App.Common.ViewModels
{
    public class FavouriteTicketsViewModel : MenuViewModel, IFavouriteTicketsViewModel
    {
        /// <summary>
        /// Backing list shared by the MenuItems data source, SetupDataSource and DeleteItemTask.
        /// Its last entry is the delete-all button or the empty-state text.
        /// </summary>
        private readonly ObservableList<MenuItem> _menuItems;
        /// <summary>
        /// Pairs each favourite with the product group type needed to build its detail page. Only
        /// the property setter refreshes the displayed items from it.
        /// </summary>
        private List<Tuple<ProductGroupType, FavouriteTicket>> _favouriteTicketsList;
        private readonly IFavouriteTicketsService _favouriteTicketsService;

        /// <summary>
        /// Marks the delete-all button so DeleteItemTask can tell when it is the only entry left.
        /// </summary>
        private const string DeleteButtonId = "DeleteButtonAutomationId";
        
        public FavouriteTicketsViewModel(
            ICoreApp coreApp,
            IFavouriteTicketsService favouriteTicketsService)
            : base(coreApp)
        {
            _menuItems = new ObservableList<MenuItem>();
            _favouriteTicketsService = favouriteTicketsService;
            Title = GetResString(Text.FAVORITE_TICKETS_HEADER);
            // Starts empty, so the info text is shown until FavouriteTicketsList is assigned.
            SetupDataSource(new List<FavouriteTicket>());
            // Only FavouriteTicket entries are deletable, so the button and info text are never
            // passed for deletion. Any other item would reach DeleteItemTask as null through the
            // `as` cast, which returns false.
            MenuItems = new InMemoryDataSource<MenuItem>(_menuItems)
            {
                DeleteItemTask = item => DeleteItemTask(item as FavouriteTicket),
                IsItemDeletable = item => item is FavouriteTicket
            };

            SelectItemCommand = new AsyncCommand(async (s, param)  =>
            {
                var item = param?.FirstOrDefault();
                if (item is FavouriteTicket favouriteTicket)
                {
                    // Matches by Id rather than by reference. If no entry matches or it has no
                    // ProductItem, nothing is opened.
                    var select = _favouriteTicketsList.FirstOrDefault(ticket => ticket.Item2.Id == favouriteTicket.Id);
                    if (select?.Item2.ProductItem != null)
                    {
                        var productGroupType = new ProductGroupTypeModel(CoreApp,
                            select.Item1,
                            select.Item2.ProductItem.TariffId,
                            select.Item2.ProductItem.TariffVersion,
                            1,
                            Ralranor.App.Module.PurchaseConfiguration.ProductPresentationGroupType.Default,
                            select.Item2.ProductItem);

                        var productDetailPage = CoreApp.GetService<IProductDisplayViewModel>();
                        productDetailPage.Setup(productGroupType, select.Item2.ProductItem, false, true, ProductPageVisitType.Favorite);
                        // Becomes null when the product item has no relation container.
                        productDetailPage.WebApiProducts = select.Item2.ProductItem.ProductRelationContainer?.PricedProducts;
                        await Presenter.PresentDialogAsync(productDetailPage);
                    }
                }
            });

            BackImage = CommonImageRessource.ICON_NAV_BACK;
            BackCommand = new AsyncCommand(async () =>
            {
                await Presenter.DismissDialogAsync(this);
            });

            Header = GetResString(Text.FAVORITE_TICKETS_HEADER);
        }

        public List<Tuple<ProductGroupType, FavouriteTicket>> FavouriteTicketsList
        {
            get => _favouriteTicketsList;
            set
            {
                _favouriteTicketsList = value;
                // The value must not be null. Menu items are rebuilt from the tickets in list
                // order.
                SetupDataSource(_favouriteTicketsList.Select(tuple => tuple.Item2));
            }
        }

        public IColor IndicatorImageColor => CommonColor.FavoriteTicketIndicator;

        public ICommand SelectItemCommand { get; }

        public IImage IndicatorImage => CommonImageRessource.ICON_ARROW_RIGHT;

        public ITextResource FromLabel => Text.FROM;

        public ITextResource ViaLabel => Text.VIA;

        public ITextResource ToLabel => Text.TO;

        public string ValidityDescription => $"{GetResString(Text.LBL_PARAMTITLE_TIME)}:";

        public string TariffClassDescription => $"{GetResString(Text.LBL_PARAMTITLE_TARIFFCLASS)}:";

        /// <summary>
        /// Removes the item from the list first, then asks the service to delete it. On failure it
        /// reinserts the item at its old index, shows an error dialog and returns false. Example:
        /// [A, B, button], delete B at index 1 gives [A, button]; if the service fails, B goes back
        /// to index 1.
        /// </summary>
        private async Task<bool> DeleteItemTask(FavouriteTicket itemToDelete)
        {
            // The index is taken before removal so a failed delete can restore the original order.
            var itemToDeletePos = _menuItems.IndexOf(itemToDelete);

            if (itemToDelete == null || itemToDeletePos == -1)
            {
                return false;
            }

            // remove item from DataSource and view
            _menuItems.Remove(itemToDelete);

            var resultStatus = await _favouriteTicketsService.DeleteFavouriteTicketAsync(itemToDelete);
            if (resultStatus != FavouriteTicketServiceResult.Ok)
            {
                // put item back into the view
                _menuItems.Insert(itemToDeletePos, itemToDelete);
                // The restored item is marked enabled again.
                itemToDelete.IsEnabled = true;

                var errorMessage = GetResString(Text.ALERT_UNKNOWN_ERROR);
                var alert = CoreApp.GetService<IInfoDialogViewModel>();
                alert.Setup(errorMessage, errorMessage, UITestAutomation.UNKNOWN_ERROR);
                await Presenter.PresentDialogAsync(alert);
                return false;
            }

            // The service lookup may yield null, in which case no refresh happens.
            var relationalService = CoreApp.GetService<IRelationalTicketShopViewModel>();
            if (relationalService != null)
            {
                await relationalService.UpdateProductItemsFavouriteStatus();
            }

            // If only the delete-all button remains, the list is rebuilt to show the info text
            // instead. Example: [A, button], delete A leaves [button] with count 1, which is
            // replaced by the text.
            if (_menuItems.Count == 0 ||
               (_menuItems.Count == 1 && _menuItems.FirstOrDefault(f => f.TestAutomationId == DeleteButtonId) != null))
            {
                SetupDataSource(new List<FavouriteTicket>());
            }

            return true;
        }

        /// <summary>
        /// Collects the tickets, then adds either the delete-all button or the info text, and swaps
        /// the whole list in at once with ReplaceAll.
        /// </summary>
        private void SetupDataSource(IEnumerable<FavouriteTicket> ticketList)
        {
            var items = new List<MenuItem>();
            items.AddRange(ticketList);

            if (ticketList.Any())
            {
                items.Add(new StyledButtonMenuItem(CoreApp, ButtonColorsModel.DEFAULT)
                {
                    TestAutomationId = DeleteButtonId,
                    Title = GetResString(Text.FAVORITE_TICKETS_DELETE_ALL_FAVORITES),
                    ButtonCommand = new AsyncCommand(async () =>
                    {
                        // Asks for confirmation before deleting everything.
                        var versionAlert = await Presenter.ShowMessageAsync(
                            GetResString(Text.FAVORITE_TICKETS_DELETE_ALL_FAVORITES_INFO),
                            GetResString(Text.WARNING),
                            UITestAutomation.FAVORITE_TICKETS_DELETE_ALL_FAVORITES,
                            GetResString(Text.YES),
                            GetResString(Text.NO));

                        // Deletion proceeds only when the dialog returns 0; Yes is passed as the
                        // first button label.
                        if (versionAlert == 0)
                        {
                            var resultStatus = await _favouriteTicketsService.DeleteAllFavouriteTicketsAsync();
                            // On failure the list is left unchanged and only an error message is
                            // shown.
                            if (resultStatus != FavouriteTicketServiceResult.Ok)
                            {
                                await Presenter.ShowMessageAsync(GetResString(Text.ALERT_UNKNOWN_ERROR),
                                    GetResString(Text.WARNING), UITestAutomation.UNKNOWN_ERROR, GetResString(Text.OK));
                            }
                            else
                            {
                                // Items are cleared locally only after the service reports
                                // success. The rebuild below then shows the info text.
                                _menuItems.Clear();
                                var relationalService = CoreApp.GetService<IRelationalTicketShopViewModel>();
                                if (relationalService != null)
                                {
                                    await relationalService.UpdateProductItemsFavouriteStatus();
                                }

                                SetupDataSource(new List<FavouriteTicket>());
                            }
                        }
                    })
                });
            }
            else
            {
                items.Add(new StyledTextMenuItem(null)
                {
                    Text = GetResString(Text.FAVORITE_TICKETS_INFO),
                    TextSize = 16f
                });
            }

            _menuItems.ReplaceAll(items);
        }
    }
}
