/*
 * Drives Norravia's wallet, ticket history, invoice, bundle and reminder flows against the web API
 * served by VasServerFixture, through a signed-in app from SignedInAppTests. BuyPaid places and
 * pays a real order, so each test starts from real wallet content. The tests then run view model
 * commands and follow navigation by reading the last view model in _app.Shown. Order matters
 * throughout: sign-in, purchases, refreshes and NotifyPresentationCompletedAsync each load what
 * later steps read. The presenter is a Stub proxy, and some tests replace its answers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Microsoft.Extensions.DependencyInjection;
using Ralranor.App.Common.AuslagernTicketingModul;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.ProductPresentation;
using Ralranor.App.Common.ProductPresentation.ProductDialog;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.ProductPresentation.ProductPresentation;
using Ralranor.App.Common.Services;
using Ralranor.App.Common.SpecialTickets;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.ViewModels.Pdf;
using Ralranor.App.Common.Wallet;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Droid.Services;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.Menus;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.Payment.VASInvoice;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Account;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Norravia.Droid.AppVersion;
using Ralranor.App.Norravia.Settings;
using Ralranor.App.Norravia.Utilities;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Norravia.ViewModels;
using Ralranor.Tests.VasServer;
using Xunit;
using Address = Ralranor.App.Module.Ticketing.TicketingService.Models.Account.Address;
using AddressType = Ralranor.App.Module.Ticketing.Contracts.User.AddressType;
using Credentials = Ralranor.App.Module.Ticketing.TicketingService.Models.Account.Credentials;
using Text = Ralranor.App.Module.Ticketing.Text;

namespace Ralranor.Tests.NorraviaDroid
{
    /// <summary>
    /// Norravia's app with its registrations against the web API's stand-in in this process, signed
    /// in with an account the stand-in holds; the screens it presents are recorded.
    /// </summary>
    public class WalletTests : SignedInAppTests
    {
        /// <summary>
        /// The server fixture goes to the base class, which keeps it as _server and builds the
        /// signed-in app.
        /// </summary>
        public WalletTests(VasServerFixture server) : base(server) { }

        /// <summary>An order placed by the app's web API and paid: the billing stand-in's switch on for it, then off.</summary>
        private async Task<long> BuyPaid(string product, string priceLevel = "55")
        {
            var api = Get<IVasWebApi>();
            var relation = new Relation { From = new TariffPoint { TariffPointIdent = "9000101" }, To = new TariffPoint { TariffPointIdent = "9000203" } };
            // Relation and flat products are searched together. First throws if no product has
            // this external ident at this price level.
            var found = (await api.ProductSearchApi.RelationProductsAnonymous(DateTime.Today, relation)).Content
                .Concat((await api.ProductSearchApi.FlatProductsAnonymous(DateTime.Today)).Content).First(p => p.IdentExternal == product && p.Price.PriceLevelIdent == priceLevel);
            // A one-sale order whose total is the product's price.
            var order = new Order { NumberOfProducts = 1, TotalAmount = found.Price.Amount, Sales = new[] { new Sale { Product = found, TotalAmount = found.Price.Amount, Departure = DateTime.Now } } };
            // The order number comes from the API's response and is written back into the order
            // before it is paid.
            order.OrderNumber = (await api.PlaceOrder(order, null)).Content.OrderNumber;
            // Payments are accepted only around this one Pay call; the finally block turns them
            // off even when the assertion fails, so no other order is paid along with it.
            await _server.AcceptPayments(true);
            try
            {
                Assert.True((await new VASInvoicePaymentProvider(api).Pay(new PaymentProviderPayModel { Order = order, PayMethod = new VasWebApiPayMethod { Ident = "invoice" } })).Success);
            }
            finally
            {
                await _server.AcceptPayments(false);
            }

            return order.OrderNumber;
        }

        /// <summary>
        /// Names are sorted before joining, so the result doesn't depend on the wallet's order.
        /// "Single ticket" and "Flex ticket, 4 days" give "Flex ticket, 4 days, Single ticket".
        /// </summary>
        private static string Names(IWalletViewModel wallet) =>
            string.Join(", ", wallet.Tickets.OfType<TicketItemModel>().Select(t => t.WalletItem.LayoutData.TariffProductName).OrderBy(n => n));

        // The wallet lists the account's paid tickets with their texts; a pull shows an order made since.
        [Fact]
        public async Task Wallet_ListsThePaidTickets_AndItsRefreshShowsANewOrder()
        {
            await SignIn();
            await BuyPaid("001-01");
            var wallet = Get<IWalletViewModel>();
            // The wallet shows the new order only after this refresh.
            await wallet.RefreshCommand.Execute();
            var ticket = Assert.Single(wallet.Tickets.OfType<TicketItemModel>());
            Assert.Equal(("Single ticket", "Ticket of Anna Berg", "Zones AB"), (ticket.WalletItem.LayoutData.TariffProductName, ticket.NameString, ticket.PriceLevel));

            await BuyPaid("071-61");
            await wallet.RefreshCommand.Execute();
            Assert.Equal("Flex ticket, 4 days, Single ticket", Names(wallet));
        }

        // A ticket of the wallet opens full screen with its barcode.
        [Fact]
        public async Task ATicket_OpensFullScreen_WithItsBarcode()
        {
            await SignIn();
            await BuyPaid("001-01");
            var wallet = Get<IWalletViewModel>();
            await wallet.RefreshCommand.Execute();
            await wallet.OpenTicketFullscreenCommand.Execute(wallet.Tickets.OfType<TicketItemModel>().Single());

            // Shown.Last is the most recently presented view model, here the one the open command
            // presented.
            var full = Assert.IsAssignableFrom<IFullScreenTicketViewModel>(_app.Shown.Last());
            Assert.Equal("Single ticket", full.Title);
            await full.TicketModel.OpenBarcodeFullscreenCommand.Execute();
            Assert.NotNull(Assert.IsAssignableFrom<IBarcodeViewModel>(_app.Shown.Last()).BarcodeData);
        }

        // The history lists both orders, grouped by month; the export of their invoices finishes with one PDF.
        [Fact]
        public async Task History_ListsBothOrdersGrouped_AndExportsTheirInvoicesAsOnePdf()
        {
            await SignIn();
            // Array initializers run in order, so the two orders are bought one after the other.
            var orders = new[] { await BuyPaid("001-02"), await BuyPaid("071-61") };
            await Get<IWalletViewModel>().TicketHistoryCommand.Execute();
            var history = Assert.IsAssignableFrom<INorraviaTicketHistoryViewModel>(_app.Shown.Last());
            await history.RefreshCommand.Execute();
            var items = history.MenuItems.OfType<MenuItem>().ToList();
            // Only header and ticket rows are compared, and the header is the current month
            // formatted in the current culture, because both orders were made just now.
            Assert.Equal(new[] { DateTime.Now.ToString("MMMM yyyy"), "Flex ticket, 4 days Regular (1/4)", "Single ticket, reduced Reduced" },
                items.Where(i => i is TicketHistoryGroupHeaderItem || i is TicketHistoryModel).Select(i => i.Title));

            await history.ExportCommand.Execute();
            var pdf = Assert.IsAssignableFrom<IPdfViewModel>(_app.Shown.Last());
            // The file name spans the lowest and highest order numbers.
            Assert.Equal($"Rechnung_{orders.Min()}-{orders.Max()}.pdf", pdf.PdfFileName);
            // "%PDF" is the header every PDF file begins with.
            Assert.StartsWith("%PDF", Encoding.ASCII.GetString(pdf.Bytes));

            // Its date filter's dialog, in the layout the presenter maps, binds no text its view model leaves empty.
            await history.FilterCommand.Execute();
            var filter = Assert.IsAssignableFrom<IListSelectionDialogViewModel>(_app.Shown.Last());
            var layout = Android.Views.LayoutInflater.From(new Activity()).Inflate(Get<Ralranor.App.Core.Droid.Contracts.IAndroidPresenter>().GetActivityLayout(filter), null, false);
            // Each "OneWay:Text:" binding names a property of the filter dialog. A string property
            // that is null or empty fails the test, while properties of other types are skipped.
            Assert.DoesNotContain(Ralranor.App.Core.Droid.Architecture.ViewHierarchyWalker.FindAllViewsWithBindings((Android.Views.ViewGroup)layout).SelectMany(v => v.Tag.ToString().Split(';')),
                binding => binding.StartsWith("OneWay:Text:") && filter.GetType().GetProperty(binding.Split(':')[2]) is { PropertyType: var type } text && type == typeof(string) && string.IsNullOrEmpty((string)text.GetValue(filter)));
        }

        /// <summary>The history's one entry, opened from the wallet.</summary>
        private async Task<SingleTicketHistoryViewModel> OpenHistoryEntry()
        {
            await Get<IWalletViewModel>().TicketHistoryCommand.Execute();
            var history = Assert.IsAssignableFrom<INorraviaTicketHistoryViewModel>(_app.Shown.Last());
            await history.RefreshCommand.Execute();
            await history.SelectTicketCommand.Execute(history.MenuItems.OfType<TicketHistoryModel>().Single());
            var entry = Assert.IsAssignableFrom<SingleTicketHistoryViewModel>(_app.Shown.Last());
            // With no real screen, the presentation-completed step is run by hand so the entry
            // loads its data.
            await entry.NotifyPresentationCompletedAsync();
            return entry;
        }

        // A history entry's invoice is sent once the account has a billing address (made as the address screen saves it).
        [Fact]
        public async Task AnInvoice_OfAHistoryEntry_IsSentOnceTheAccountHasABillingAddress()
        {
            await SignIn();
            await BuyPaid("001-01");
            // The billing address is saved before the entry opens, so the entry's invoice button
            // sees it.
            Assert.True(await Get<IUserService>().SaveAddress(new Address
            {
                AddressType = AddressType.Invoice, Firstname = "Anna", Lastname = "Berg", Street = "Hafenstrasse", HouseNumber = "1", Zip = "24103", City = "Kiel"
            }));
            var entry = await OpenHistoryEntry();

            await entry.InvoiceButton.ButtonCommand.Execute();
            Assert.Equal(entry.GetResString(Text.SEND_INVOICE_SUCCESSFULL), Assert.IsAssignableFrom<IInfoDialogViewModel>(_app.Shown.Last()).Text);
        }

        // A ride of a bought bundle is activated from the wallet's bundle tickets, and the wallet shows it.
        [Fact]
        public async Task ABundleRide_IsActivatedFromTheBundleTickets_AndTheWalletShowsIt()
        {
            await SignIn();
            await BuyPaid("071-61");
            // The bundle screen relies on the filtered products this call loads.
            await Get<ICommonProductService>().LoadFilteredProductsFromWebApi(); // as the shop does once shown
            var wallet = Get<IWalletViewModel>();
            await wallet.RefreshCommand.Execute();
            // The wallet's one styled button leads to the bundle tickets.
            await wallet.Tickets.OfType<StyledButtonMenuItem>().Single().ButtonCommand.Execute();
            var bundles = Assert.IsAssignableFrom<BundleTicketViewModel>(_app.Shown.Last());
            await bundles.NotifyPresentationCompletedAsync();
            var row = bundles.GroupPresentationList.Single().ProductGroupRefTypes.OfType<ProductGroupTypeModel>().Single();
            // The row is expected to show the zones subtitle and four entitlements.
            Assert.Equal(("Zones AB", 4), (row.Subtitle, row.Entitlements.Count));
            await bundles.SelectItemCommand.Execute(row);
            var dialog = Assert.IsAssignableFrom<ProductDisplayViewModel>(_app.Shown.Last());
            await dialog.NotifyPresentationCompletedAsync();
            Assert.Equal((3, true, dialog.GetResString(Text.BUNDLE_TICKETS_ACTIVATE), false), (dialog.ProductItem.EntitlementsLeft, dialog.IsBuyingEnabled, dialog.BuyTicketButtonLabel, dialog.IsAddToCartEnabled));

            // The dialog's button: the notice that a flex ticket is in the wallet already is answered
            // with Yes, the access control lets the user through (no PIN set), the ride is activated.
            var presenter = (Stub)(object)Get<IPresenter>();
            // The earlier answer is kept so that every dialog except the error notice is presented
            // as before.
            var present = presenter.Answers["PresentDialogAsync"];
            // An error dialog is answered by running its first button's command, then a null
            // presentation is returned, so the flow continues without a screen.
            presenter.Answers["PresentDialogAsync"] = args => args[0] is IErrorDialogViewModel notice
                ? notice.MenuItems.OfType<ButtonItem>().First().ButtonCommand.Execute().ContinueWith(_ => (IPresentation)null) : present(args);
            await dialog.BuyTicketCommand.Execute();
            await wallet.RefreshCommand.Execute();
            // After activation the wallet holds two flex tickets: the bundle and the activated
            // ride.
            Assert.Equal("Flex ticket, 4 days, Flex ticket, 4 days", Names(wallet));
            // The bundle's remaining entitlements fall from the 3 shown in the dialog to 2.
            Assert.Equal(2, Get<IBundleTicketService>().GetBundleTickets().Single().Item2.ProductItem.EntitlementsLeft);
        }

        // Buy again from a history entry opens the product dialog for that ticket's product, passenger type and fare area.
        [Fact]
        public async Task BuyAgain_FromAHistoryEntry_OpensItsProduct()
        {
            await SignIn();
            await BuyPaid("003-02", "56");
            var entry = await OpenHistoryEntry();

            await entry.BuyAgainButton.ButtonCommand.Execute();
            var product = Assert.IsAssignableFrom<ProductDisplayViewModel>(_app.Shown.Last());
            await product.NotifyPresentationCompletedAsync();
            // The reopened product must match the bought one's product id, price level and tariff
            // class, and its price must be 5.80.
            Assert.Equal(("003-02", "56", "REDUCED", 5.80m), (product.ProductItem.GattungId, product.ProductItem.PriceLevelId,
                (product.ProductItem.GetParameter(ParamOnScreenTypeType.TariffClass) as TariffClassParameter)?.Id, product.ProductItem.Price));
        }

        // A reminder's tap for a ticket in the wallet opens what the reminder helper names for its kind.
        [Fact]
        public async Task Reminder_OfATicketInTheWallet_OpensWhatItsKindNames()
        {
            await SignIn();
            await BuyPaid("007-01");
            await BuyPaid("072-01");
            // Forces a wallet update so GetWalletDbItems returns both purchases.
            await Get<IWalletService>().UpdateWalletAsync(true);
            var items = Get<IWalletService>().GetWalletDbItems();
            var main = Get<IMainViewModel>();
            // The main presentation is stubbed to return the main view model, so the reminder's
            // command can switch its tabs.
            var presentation = DispatchProxy.Create<IPresentation, Stub>();
            ((Stub)(object)presentation).Answers["get_ViewModel"] = _ => main;
            ((Stub)(object)Get<IPresenter>()).Answers["get_MainPresentation"] = _ => presentation;
            var helper = (NorraviaNotificationHelper)Get<INotificationHelper>();
            // Matches the ticket against the wallet items with no bundle tickets, then runs the
            // command the helper picks for that match.
            async Task Tap(string ticketId) =>
                await helper.GetNotificationCommand(helper.CheckForGattungsIdMatch(ticketId, items, new List<Tuple<ProductGroupType, BundleTicket>>())).Execute();

            await Tap(items.Single(i => i.GattungsId == "007-01").LayoutData.TicketId);
            var product = Assert.IsAssignableFrom<IProductDisplayViewModel>(_app.Shown.Last());
            // The first reminder opens its product's dialog and selects the shop tab.
            Assert.Equal(("X7D_TIME_TICKETS", main.Tabs.GetTabIndex<ITicketShopViewModel>()), (product.ProductItem.ProductGroupId, main.CurrentTabIndex));

            await Tap(items.Single(i => i.GattungsId == "072-01").LayoutData.TicketId);
            // The second reminder selects the wallet tab instead.
            Assert.Equal(main.Tabs.GetTabIndex<IWalletViewModel>(), main.CurrentTabIndex);
        }
    }
}
