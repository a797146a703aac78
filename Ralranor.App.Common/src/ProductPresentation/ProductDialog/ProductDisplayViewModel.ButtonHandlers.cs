/*
 * Handles the product dialog's buttons for opening the shopping cart, opening the terms and
 * toggling the shown product as a favourite. The cart handler branches on whether this dialog was
 * opened from the cart. The favourite handler reads the shared ProductItem and config fields, asks
 * the favourite service whether the product is already stored, and then deletes it or adds it.
 * Only after the service reports success are the favourite image, its colour and the hint text
 * switched, so a failed call leaves the icon as it was.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.Payment;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.PurchaseLogic;
using Ralranor.App.Common.SpecialTickets;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.ViewModels.RelationalTicketShop;
using Ralranor.App.Common.ViewModels.ShoppingCart;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.UITest.Shared;
using Text = Ralranor.App.Module.Ticketing.Text;

namespace Ralranor.App.Common.ProductPresentation.ProductDialog
{
    public partial class ProductDisplayViewModel : ViewModel, IProductDisplayViewModel
    {
        [SuppressMessage("ReSharper", "AsyncVoidLambda")]
        public async Task OnShoppingCartButtonClicked()
        {
            //b-301158 a different action, if productDisplay is coming from ShoppingCart
            if (_fromShoppingCart)
            {
                // Refreshes the cart's contents before this dialog is dismissed, so the cart
                // beneath it shows current items; without a cart view model the dialog is still
                // dismissed.
                if (_shoppingCartViewModel != null)
                    await _shoppingCartViewModel?.FillShoppingCart();
                await Presenter.DismissDialogAsync(this);
            }
            else
            {
                // With an empty cart the button opens nothing.
                if (_shoppingCart.Count == 0)
                    return;

                var shoppingCartViewModel = CoreApp.GetService<IShoppingCartViewModel>();
                await Presenter.PresentDialogAsync(shoppingCartViewModel);
            }
        }

        [SuppressMessage("ReSharper", "AsyncVoidLambda")]
        private void OnTermsClicked()
        {
            // The local function lets the click handler stay synchronous while the terms helper's
            // command runs without being awaited by the caller.
            async void LaunchSafeAsyncTask()
            {
                var termsHelper = CoreApp.GetService<ITermsHelper>();
                await termsHelper.OpenTermsCommand();
            }

            LaunchSafeAsyncTask();
        }

        [SuppressMessage("ReSharper", "AsyncVoidLambda")]
        private async void OnFavouriteButtonCommand()
        {
            // Without the service, a product or the config the toggle cannot work, so the click is
            // ignored without any message.
            if (_favouriteTicketsService == null || ProductItem == null || _config == null)
                return;

            if (!ProductItem.CanBeBoughtOrActivated)
            {
                //Show that it can't be set
                var hintErrorText = GetResString(Text.FAVORITE_TICKETS_PRODUCT_NOT_DEFINED_ERROR);
                var errorDialog = CoreApp.GetService<IInfoDialogViewModel>();
                errorDialog.Title = hintErrorText;
                errorDialog.Text = hintErrorText;
                errorDialog.TestAutomationId = UITestAutomation.FAVORITE_TICKETS_PRODUCT_NOT_DEFINED_ERROR;
                errorDialog.YPosition = -1;
                await Presenter.PresentDialogAsync(errorDialog);
                return;
            }

            bool result;
            (bool productFound, FavouriteTicket FavouriteTicket) checkProduct = await _favouriteTicketsService.CheckIfProductIsAlreadyFavourite(ProductItem);
            // Deletion needs both the found flag and a non-null ticket; in any other case the
            // product is treated as new and added.
            if (checkProduct.productFound && checkProduct.FavouriteTicket != null)
            {
                //Remove it
                var deleteResult = await _favouriteTicketsService
                    .DeleteFavouriteTicketAsync(checkProduct.FavouriteTicket);
                result = deleteResult == FavouriteTicketServiceResult.Success;
            }
            else
            {
                //Add the ticket to the List
                var productItem = ProductItem.CreateCopy(CoreApp);

                // When the relational ticket shop is the topmost dialog, its selected start and
                // destination points and zones are attached to the product that gets stored.
                if (Presenter.TopViewModel is IRelationalTicketShopViewModel relationalTicketShopVm)
                {
                    RelationalTicketShopHelper.AddDestAndStartParameterToProductItem(
                        CoreApp,
                        productItem,
                        relationalTicketShopVm.StartPoint,
                        relationalTicketShopVm.StartZone,
                        relationalTicketShopVm.DestinationPoint,
                        relationalTicketShopVm.DestinationZone);
                }
                else if (Presenter.TopViewModel is not IProductDisplayViewModel)
                {
                    // If another product dialog is on top, no stops are attached. For any other
                    // top view, the stops come from the relational ticket shop view model obtained
                    // from the service container, if one is returned.
                    var relationalTicketShopViewModel =
                        CoreApp.GetService<IRelationalTicketShopViewModel>();

                    if (relationalTicketShopViewModel != null)
                        RelationalTicketShopHelper.AddDestAndStartParameterToProductItem(
                            CoreApp,
                            productItem,
                            relationalTicketShopViewModel.StartPoint,
                            relationalTicketShopViewModel.StartZone,
                            relationalTicketShopViewModel.DestinationPoint,
                            relationalTicketShopViewModel.DestinationZone);
                }

                var addResult = await _favouriteTicketsService.AddToFavouriteTicketsAsync(productItem);
                result = addResult == FavouriteTicketServiceResult.Success;
            }

            if (result)
            {
                // Each value flips by comparing it with one of its two states. For example, an
                // image equal to the plain favourite image becomes the active one, and any other
                // value, including an unset one, becomes the plain image.
                CurrentFavouriteImage = Equals(CurrentFavouriteImage, _config.FavouriteImage)
                    ? _config.FavouriteImageActive
                    : _config.FavouriteImage;

                CurrentFavouriteImageColor = Equals(CurrentFavouriteImageColor, CommonColor.ProductDisplayFavouriteImage)
                    ? CommonColor.ProductDisplayFavouriteImageActive
                    : CommonColor.ProductDisplayFavouriteImage;

                FavouriteHint = Equals(FavouriteHint, Text.ICON_ADD_FAVOURITE_HINT)
                    ? Text.ICON_REMOVE_FAVOURITE_HINT
                    : Text.ICON_ADD_FAVOURITE_HINT;
            }
        }
    }
}
