/*
 * Handles the steps after a purchase or bundle ticket activation, switching the pay method and
 * filling start parameters. DismissOnProductSelectSync reads the purchaseResult and
 * bundleTicketUpdateResult fields. It then navigates to the ticket shop or wallet, jumps to one
 * chosen ticket and calls the app review service. ChangePaymentMethodAsync shows the pay method
 * dialog and then reloads the selected method. FillStartParameterAsync forwards to
 * FillStartParameter only for a birth date parameter on a product that qualifies.
 */
namespace Ralranor.App.Common.ProductPresentation.ProductDialog
{
    using System;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;

    using Ralranor.Api.Core.Extensions;
    using Ralranor.App.Common.ProductPresentation.ProductParameter;
    using Ralranor.App.Core.Architecture;
    using Ralranor.App.Core.Contracts;
    using Ralranor.App.Module.PurchaseConfiguration;

    using Ralranor.App.Common.Services;
    using Ralranor.App.Common.Utilities;
    using Ralranor.App.Common.ViewModels;
    using Ralranor.App.Common.ViewModels.RelationalTicketShop;
    using Ralranor.App.Common.ViewModels.Settings;
    using Ralranor.App.Core.Contracts.UserInterface;

    public partial class ProductDisplayViewModel : ViewModel, IProductDisplayViewModel
    {
        private async Task DismissOnProductSelectSync()
        {
            // Raised first so the buying and cart flags and the progress flag refresh even when
            // neither result counts as a success.
            OnManyPropertiesChanged(nameof(IsBuyingEnabled), nameof(IsAddToCartEnabled), nameof(BuyTicketCommandInProgress));
            var successfullBundleTicketActivation = this.bundleTicketUpdateResult != null && this.bundleTicketUpdateResult.Successfull && !String.IsNullOrWhiteSpace(this.bundleTicketUpdateResult.TicketIdToJumpTo);
            var productActivationSuccessful = this.purchaseResult != null && !this.purchaseResult.HasError && this.purchaseResult.Order != null;
            // Success means either a bundle update with a ticket id to jump to, or a purchase with
            // an order and no error; otherwise nothing further happens.
            if(successfullBundleTicketActivation || productActivationSuccessful)
            {
                // A bundle ticket bought outside bundle activation returns to the ticket shop and
                // clears its products; every other success opens the wallet.
                if (this.purchaseResult != null && this.ProductItem?.IsBundleTicket == true && !this.bundleTicketsActivation)
                {
                    await this.Presenter.PresentTicketShop();
                    if (this.Presenter.MainViewModel is IMainViewModel mainViewModel)
                    {
                        var relationalTicketShop = mainViewModel.Tabs.GetViewModel<IRelationalTicketShopViewModel>();
                        relationalTicketShop?.ClearProducts();
                    }
                }
                else
                {
                    await this.Presenter.PresentTicketWallet();
                }

                // Starting at MaxValue makes the first ticket with a ValidFrom win, and later ones
                // replace it only when strictly earlier, so ties keep the first. For example,
                // ValidFrom dates of the 3rd and the 1st pick the ticket from the 1st.
                var latestValidTo = DateTime.MaxValue;
                var latestValidToTicketId = "";
                if (this.purchaseResult != null)
                {
                    foreach (var sale in this.purchaseResult.Order.Sales)
                    {
                        foreach (var onlineTicket in sale.OnlineTickets)
                        {
                            var validTo = onlineTicket.CommonLayoutData?.ValidFrom;
                            if (validTo != null && latestValidTo > (DateTime)validTo)
                            {
                                latestValidTo = (DateTime)validTo;
                                latestValidToTicketId = onlineTicket.CommonLayoutData.TicketId;
                            }
                        }
                    }
                }
                else if (this.bundleTicketUpdateResult != null && !String.IsNullOrWhiteSpace(this.bundleTicketUpdateResult.TicketIdToJumpTo))
                {
                        // Reached only when there is no purchase result, so the bundle's ticket id
                        // is used instead.
                        latestValidToTicketId = this.bundleTicketUpdateResult.TicketIdToJumpTo;
                }

                // When no ticket was chosen, for example because no ticket had ValidFrom data, no
                // jump is made.
                if (!String.IsNullOrWhiteSpace(latestValidToTicketId))
                {
                    var ticketStorage = this.CoreApp.GetService<ITicketStore>();
                    await ticketStorage.JumpToTicket(latestValidToTicketId, true);
                }

                await this.CoreApp.GetService<IAppReviewService>()?.DidPurchaseTicket();
                await this.CoreApp.GetService<IAppReviewService>()?.PresentRating();
            }
        }
        private async Task ChangePaymentMethodAsync()
        {
            IPayMethodsViewModel viewModel = _paymentHelper.CreatePayMethodsViewModel(PayMethodsViewModelInitType.DismissAfterSelectPayMethodSync);
            await Presenter.PresentDialogAsync(viewModel);
            // The reload after the dialog closes is started without being awaited, with
            // CoreApp.AppLog passed along.
            LoadSelectedPayMethodAsync(ignorAlreadyLoaded: true).DoNotWait(CoreApp.AppLog);
        }

        private async Task FillStartParameterAsync(params object[] param)
        {
            // Only the first argument counts; a null array, an empty array or a value of another
            // type gives null and skips the fill.
            var productParameter = param?.FirstOrDefault() as IProductParameterApp;
            // Bundle tickets qualify only with more than zero entitlements; non-bundle products
            // qualify whenever the parameter is a birth date.
            if (productParameter != null && productParameter.Type == ParamOnScreenTypeType.BirthDateYearMonthDay
                && (!this.ProductItem.IsBundleTicket || (this.ProductItem.IsBundleTicket && this.ProductItem.Entitlements > 0)))
            {
                await FillStartParameter(RequestState.Undefined);
            }
        }
    }
}
