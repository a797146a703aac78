using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Microsoft.Extensions.DependencyInjection;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Payment;
using Ralranor.App.Common.ProductPresentation;
using Ralranor.App.Common.ProductPresentation.ProductDialog;
using Ralranor.App.Common.ProductPresentation.ProductDialog.TariffPointSelection;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.ProductPresentation.ProductPresentation;
using Ralranor.App.Common.Services;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.ViewModels.Payment;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Common.ViewModels.ShoppingCart;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Droid.Services;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Utilities;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.WebView;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Contracts.Payment;
using Ralranor.App.Module.VasWebApi.Models.Account;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Norravia.Droid.AppVersion;
using Ralranor.App.Norravia.Settings;
using Ralranor.Tests.VasServer;
using Xunit;
using Credentials = Ralranor.App.Module.Ticketing.TicketingService.Models.Account.Credentials;
using Text = Ralranor.App.Module.Ticketing.Text;

namespace Ralranor.Tests.NorraviaDroid
{
    /// <summary>
    /// Norravia's app signed in against the web API's stand-in in this process, with no PIN set: the
    /// screens it presents are recorded, a dialog answers with its first button, and the in-app web
    /// view goes where the page sends it.
    /// </summary>
    public class PayMethodTests : SignedInAppTests
    {
        public PayMethodTests(VasServerFixture server) : base(server) { }

        private static ITextResource Key(string name) => (ITextResource)typeof(Text).GetField(name).GetValue(null);

        private async Task<IRegisterPayMethodViewModel> OpenRegistration()
        {
            await SignIn();
            await Get<IMyAppViewModel>().PayMethodsButton.ButtonCommand.Execute();
            var register = Assert.IsAssignableFrom<IRegisterPayMethodViewModel>(_app.Shown.Last());
            await register.NotifyPresentationCompletedAsync();
            return register;
        }

        // MyNorravia's pay methods, for an account without any, list what may be registered; a
        // prepaid or credit card registration (both LogPay's) goes to the payment service's page,
        // which confirms nothing, and ends in the app's message.
        [Theory]
        [InlineData(nameof(Text.PREPAID), nameof(Text.REGISTER_PREPAID_ERROR))]
        [InlineData(nameof(Text.CREDIT_CARD), nameof(Text.REGISTER_CREDIT_CARD_ERROR))]
        public async Task PrepaidOrCardRegistration_GoesToThePaymentServicesPage_AndEndsInTheAppsMessage(string payMethod, string error)
        {
            var register = await OpenRegistration();
            var item = register.MenuItems.OfType<ButtonItem>().Single(i => i.Title == register.GetResString(Key(payMethod)));

            await item.ButtonCommand.Execute();
            var form = Assert.IsAssignableFrom<BaseRegisterPaymethodViewModel>(_app.Shown.Last());
            var items = form.PmMenuItems;
            (items.FirstNameItem.Text, items.LastNameItem.Text, items.BirthDayItem.Text) = ("Anna", "Berg", "05.03.1990");
            (items.StreetItem.Text, items.HouseNumberItem.Text, items.PostalCodeItem.Text, items.CityItem.Text) = ("Hafenstrasse", "1", "24103", "Kiel");
            await items.AddButton.ButtonCommand.Execute();

            Assert.Contains(_app.Shown, v => v is IWebViewTaskViewModel);
            var message = Assert.IsAssignableFrom<IErrorDialogViewModel>(_app.Shown.Last());
            Assert.Equal((form.GetResString(Key(error)), form.GetResString(Text.PAYMETHOD_REGISTRATION_ERROR_REDIRECT)), (message.Title, message.Description));
        }

        // A PayPal registration (Braintree's) asks the payment SDK, whose sheet is cancelled, and
        // ends in the app's message; the registration screen stays open for another choice.
        [Fact]
        public async Task PayPalRegistration_CancelledInThePaymentSheet_EndsInTheAppsMessage()
        {
            var register = await OpenRegistration();
            var payPal = register.MenuItems.OfType<ButtonItem>().Single(i => i.Title == register.GetResString(Text.PAYPAL));

            var asked = false;
            Com.Braintreepayments.Api.BraintreeFragment.Answer = (sheet, request) => { asked = true; sheet.PostCancelCallback(request); };
            try { await payPal.ButtonCommand.Execute(); }
            finally { Com.Braintreepayments.Api.BraintreeFragment.Answer = null; }

            Assert.True(asked);
            var message = Assert.IsAssignableFrom<IInfoDialogViewModel>(_app.Shown.Last());
            Assert.Equal(register.GetResString(Text.PAYPAL_NO_BILLING_ADDRESS_MSG), message.Text);
            Assert.Empty(await Get<IPaymentHelper>().GetPayMethodModelsOfflineAsync());
        }

        // A prepaid top-up goes to the payment service's page, which sends the customer back to
        // the cancel address, so the balance stays as it was.
        [Fact]
        public async Task PrepaidTopUp_GoesToThePaymentServicesPage_AndLeavesTheBalance()
        {
            await SignIn();
            await Get<IVasWebApi>().RegisterPayMethod(new RegisterPayMethodModel { ChargeCardType = ChargeCardTypeEnum.PrepaidCard, Firstname = "Anna", Lastname = "Berg" }, null);
            var payMethods = Assert.IsAssignableFrom<PayMethodsViewModel>(Get<IPaymentHelper>().CreatePayMethodsViewModel(PayMethodsViewModelInitType.Default));
            var prepaid = Assert.Single(await payMethods.LoadPayMethods());

            await payMethods.PrepaidTopUpCommand.Execute(prepaid);

            var page = Assert.IsAssignableFrom<IWebViewTaskViewModel>(_app.Shown.Last());
            Assert.StartsWith(_server.Url, page.Content);
            Assert.Equal(0m, Assert.Single(await payMethods.LoadPayMethods()).PrepaidAmount);
        }

        // The product dialog of an account without a pay method (the favourite the login clears
        // is an empty entry) shows no pay method row, whose labels would be blank.
        [Fact]
        public async Task ProductDialog_WithoutAPayMethod_ShowsNoPayMethodRow()
        {
            await SignIn();
            await Get<IPaymentHelper>().DeleteCurrentPreferredPayMethodAsync();
            var dialog = await OpenDayTicket();

            Assert.Equal((VisibilityState.Collapsed, ""), (dialog.CurrentPayMethodVisibility, dialog.CurrentPayMethodLabel));
        }

        // Browse the shop. Each group row shows its name and no blank label (the group's
        // info link is no text to show).
        [Fact]
        public async Task TheShopsGroupRows_ShowTheirNames_AndNoBlankLabel()
        {
            await SignIn();
            await Get<ICommonProductService>().LoadFilteredProductsFromWebApi();
            var shop = Get<ITicketShopViewModel>();
            await shop.NotifyPresentationCompletedAsync();

            // The shop may still be putting in the groups of its own web load: read them once they hold still.
            List<GroupModelWithSubGroups> groups = null;
            while (groups == null)
                try { groups = shop.GroupPresentations.Take(2).ToList(); } catch (InvalidOperationException) { await Task.Delay(50); }

            Assert.Equal(new[] { "Tickets", "Long-term tickets" }, groups.Select(group => string.Join("|", Labels(shop, group))));
        }

        // The cart. A cart row shows its ticket's passenger type and fare area.
        [Fact]
        public async Task TheCartsRow_ShowsThePassengerTypeAndTheArea()
        {
            await SignIn();
            var dialog = await OpenDayTicket();
            await dialog.AddItemToShoppingCartCommand.Execute();
            await dialog.ShoppingCartCommand.Execute();
            var cart = Assert.IsAssignableFrom<ShoppingCartViewModel>(_app.Shown.Last());
            await cart.NotifyPresentationCompletedAsync();

            var row = Labels(cart, cart.MenuItems.OfType<SingleTicketModel>().Single());

            Assert.Contains("Regular", row);
            Assert.Contains("Zones AB", row);
        }

        /// <summary>The fare area chosen in the dialog's area screen.</summary>
        private async Task ChooseArea(ProductDisplayViewModel dialog, string area)
        {
            await dialog.ParameterSelectionCommand.Execute(dialog.ProductItem.Parameters.Single(p => p.Type == ParamOnScreenTypeType.PriceLevel));
            var areas = Assert.IsAssignableFrom<PriceLevelViewModel>(_app.Shown.Last());
            await areas.SelectItemCommand.Execute(areas.PriceLevels.Single(a => a.Parameter.Id == area));
        }

        // Configure a product. The passenger list prices its row at the fare area chosen in the dialog.
        [Fact]
        public async Task ThePassengerList_PricesItsRowsAtTheChosenArea()
        {
            await SignIn();
            var dialog = await OpenDayTicket();
            await ChooseArea(dialog, "56");

            await dialog.ParameterSelectionCommand.Execute(dialog.ProductItem.Parameters.Single(p => p.Type == ParamOnScreenTypeType.TariffClass));
            var passengers = Assert.IsAssignableFrom<IListSelectionDialogViewModel>(_app.Shown.Last()).Items.OfType<TariffClassParameter>();

            Assert.Equal(9.20m, Assert.Single(passengers).Price);
        }

        // Buy now. The reduced 24-hour ticket in the fare area chosen is ordered as the reduced
        // product at its own price, is paid (the billing stand-in's switch on for it, then off) and its
        // ticket reads Reduced.
        [Fact]
        public async Task AReducedTicket_IsOrderedAsTheReducedProduct_AtItsPrice()
        {
            await SignInWithCard();
            var dialog = await OpenDayTicket("24-hour ticket, reduced");
            await ChooseArea(dialog, "56");

            await _server.AcceptPayments(true);
            try { await dialog.BuyTicketCommand.Execute(); }
            finally { await _server.AcceptPayments(false); }

            var orders = await Get<IVasWebApi>().GetNotCancelledOrders(new OrderParameters { From = DateTime.Today, Until = DateTime.Today.AddDays(1) });
            var sale = orders.Content.Single().Sales.Single();
            Assert.Equal(("003-02", 5.80m, "Reduced"), (sale.Product.IdentExternal, sale.TotalAmount, sale.OnlineTickets.Single().CommonLayoutData.TariffClassTag));
        }

        // Buy now. A single ticket bought between two chosen stations for tomorrow reaches the
        // server as an order for that relation, is paid (the billing stand-in's switch on for it, then off) and
        // its ticket names both stations.
        [Fact]
        public async Task ASingleTicketBetweenTwoStations_IsOrderedForThatRelation()
        {
            await SignInWithCard();
            var dialog = await OpenDayTicket("Single ticket");
            var stations = new Queue<Station>(new[] { new Station { Ident = "9000102", Name = "Rathaus" }, new Station { Ident = "9000204", Name = "Hafen Nord" } });
            var presenter = (Stub)(object)Get<IPresenter>();
            var present = presenter.Answers["PresentDialogAsync"];
            presenter.Answers["PresentDialogAsync"] = args =>
            {
                if (args[0] is ITariffPointSelectionViewModel pick) pick.SelectedStation = StationModel.FromStation(stations.Dequeue());
                return present(args);
            };
            foreach (var end in new[] { ParamOnScreenTypeType.StartStation, ParamOnScreenTypeType.DestinationStation })
                await dialog.ParameterSelectionCommand.Execute(dialog.ProductItem.Parameters.Single(p => p.Type == end));
            var begin = (BeginParameter)dialog.ProductItem.GetParameter(ParamOnScreenTypeType.Begin);
            begin.SelectedDate = begin.SelectedDate.AddDays(1); // tomorrow, as the date picker sets it

            await _server.AcceptPayments(true);
            try { await dialog.BuyTicketCommand.Execute(); }
            finally { await _server.AcceptPayments(false); }

            var orders = await Get<IVasWebApi>().GetNotCancelledOrders(new OrderParameters { From = DateTime.Today, Until = DateTime.Today.AddDays(1) });
            var ticket = orders.Content.Single().Sales.Single().OnlineTickets.Single().CommonLayoutData;
            Assert.Equal(("Rathaus", "Hafen Nord"), (ticket.TravelOrigin, ticket.TravelDestination));
        }

        // The cart, signed in with the account's card. A cart of two different tickets is
        // ordered and paid (the billing stand-in's switch on for it, then off); both show in the wallet.
        [Fact]
        public async Task ACartOfTwoTickets_WithTheAccountsCard_IsPaid_AndBothShowInTheWallet()
        {
            await SignInWithCard();
            ProductDisplayViewModel dialog = null;
            foreach (var product in new[] { "24-hour ticket", "Staff ticket" })
                await (dialog = await OpenDayTicket(product)).AddItemToShoppingCartCommand.Execute();
            await dialog.ShoppingCartCommand.Execute();
            var cart = Assert.IsAssignableFrom<ShoppingCartViewModel>(_app.Shown.Last());
            await cart.NotifyPresentationCompletedAsync();

            await _server.AcceptPayments(true);
            try { await cart.BuyNowCommand.Execute(); }
            finally { await _server.AcceptPayments(false); }

            var wallet = Get<IWalletViewModel>();
            await wallet.RefreshCommand.Execute();
            Assert.Equal(new[] { "24-hour ticket", "Staff ticket" }, wallet.Tickets.OfType<Ralranor.App.Common.Wallet.TicketItemModel>().Select(t => t.WalletItem.LayoutData.TariffProductName).OrderBy(n => n));
        }

        /// <summary>
        /// The shown texts of the row that the presenter maps to the item, bound to it.
        /// </summary>
        private List<string> Labels(System.ComponentModel.INotifyPropertyChanged viewModel, object item)
        {
            var row = (Android.Views.ViewGroup)Android.Views.LayoutInflater.From(new Activity()).Inflate(Get<Ralranor.App.Core.Droid.Contracts.IAndroidPresenter>().GetListItemResource(viewModel, item), null, false);
            var bindings = Get<Ralranor.App.Core.DataBinding.IBindingManager>();
            bindings.CreateBindings(Ralranor.App.Core.Droid.Architecture.ViewHierarchyWalker.FindAllViewsWithBindings(row));
            bindings.ReBindAll(viewModel, item);
            return Enumerable.Range(0, row.ChildCount).Select(row.GetChildAt).OfType<Android.Widget.TextView>()
                .Where(label => label.Visibility == Android.Views.ViewStates.Visible).Select(label => label.Text).ToList();
        }

        /// <summary>Signed in, with an American Express card registered and loaded as the pay method.</summary>
        private async Task SignInWithCard()
        {
            await SignIn();
            await Get<IVasWebApi>().RegisterPayMethod(new RegisterPayMethodModel { ChargeCardType = ChargeCardTypeEnum.AmericanExpress, Firstname = "Anna", Lastname = "Berg" }, null);
            await Get<IPaymentHelper>().GetPayMethodModelsAsync();
        }

        private async Task<ProductDisplayViewModel> OpenDayTicket(string product = "24-hour ticket")
        {
            await Get<ICommonProductService>().LoadFilteredProductsFromWebApi();
            var shop = Get<ITicketShopViewModel>();
            await shop.NotifyPresentationCompletedAsync();
            // As above, its groups are read once they hold still.
            ProductGroupTypeModel dayTicket = null;
            for (var wait = 0; dayTicket == null; wait++)
                try { dayTicket = shop.GroupPresentations.SelectMany(g => g.ProductGroupRefTypes.OfType<ProductGroupTypeModel>()).First(p => p.ProductName == product); }
                catch (InvalidOperationException) when (wait < 100) { await Task.Delay(50); }
            await shop.SelectItemCommand.Execute(dayTicket);
            var dialog = Assert.IsAssignableFrom<ProductDisplayViewModel>(_app.Shown.Last());
            await dialog.NotifyPresentationCompletedAsync();
            return dialog;
        }

        // A signed-in purchase with the account's card (one whose payment the access control
        // checks), from the product dialog's buy button, passes the access control as no PIN is set
        // and ends in the app's message as the payment service does not pay; the staff ticket too,
        // whose order takes its begin from the dialog's date.
        [Theory]
        [InlineData("24-hour ticket")]
        [InlineData("Staff ticket")]
        public async Task SignedInPurchase_WithTheAccountsCard_EndsInTheAppsMessage_AsItIsNotPaid(string product)
        {
            await SignInWithCard();
            var dialog = await OpenDayTicket(product);

            await dialog.BuyTicketCommand.Execute();

            var message = Assert.IsAssignableFrom<IErrorDialogViewModel>(_app.Shown.Last());
            // The payment's answer follows the app's text; a purchase stopped before the payment has none.
            var notCompleted = string.Format(dialog.GetResString(Text.TICKET_BUY_ERROR), dialog.GetResString(Text.BUYING_PROCESS_NOT_COMPLETED) + " - ");
            Assert.StartsWith(notCompleted, message.Description);
        }

        // Pay with the favourite pay method. Once the favourite is removed from the account
        // elsewhere, the account's other pay method becomes the favourite.
        [Fact]
        public async Task AFavouriteRemovedFromTheAccount_GivesWayToItsOtherPayMethod()
        {
            await SignIn();
            var api = Get<IVasWebApi>();
            var helper = Get<IPaymentHelper>();
            var first = (await api.RegisterPayMethod(new RegisterPayMethodModel { ChargeCardType = ChargeCardTypeEnum.AmericanExpress, Firstname = "Anna", Lastname = "Berg", AccountId = "1" }, null)).Content;
            await helper.SetFavoritePayMethodAsync(first);
            var second = (await api.RegisterPayMethod(new RegisterPayMethodModel { ChargeCardType = ChargeCardTypeEnum.AmericanExpress, Firstname = "Anna", Lastname = "Berg", AccountId = "2" }, null)).Content;
            await api.HidePayMethod(new HidePayMethodRequestModel { PayMethodIdent = first.Ident });

            Assert.Equal(second.Ident, (await helper.GetFavoritePayMethodAsync())?.WebApiPayMethod?.Ident);
        }
    }
}
