/*
 * Checks the purchase rules over stubbed host services: the cart's limit and its hold on items,
 * pricing and placing orders, payment errors, the double-purchase blockade, wallet validity, guest
 * check-out and fare point lookup. StubApp stubs answer by method name, with property getters
 * under their get_ names, and record their calls for later checks. NewApp fixes the server time,
 * Helper wires the filter search, order placing and pending-transaction stubs into a real
 * PurchaseServiceHelper, and PaymentAnswers decides how the payment ends. A test builds its app
 * with NewApp first, since Helper and PaymentAnswers register their answers on that same app.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using Ralranor.App.Common;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Payment;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.PurchaseLogic;
using Ralranor.App.Common.PurchaseLogic.Models;
using Ralranor.App.Common.Services;
using Ralranor.App.Common.ShoppingCart;
using Ralranor.App.Common.SpecialTickets;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Common.Utilities.Interfaces;
using Ralranor.App.Common.Wallet;
using Ralranor.App.Common.Wallet.Helper;
using Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingService;
using Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingServiceContracts;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.PayMethods;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.WebApi;
using Ralranor.Tests.Ticketing;
using Xunit;
using ITicketItemHelper = Ralranor.App.Module.TicketingApp.ProductService.ITicketItemHelper;
using IUserStorage = Ralranor.App.Module.TicketingApp.Contracts.User.IUserStorage;

namespace Ralranor.Tests.Common.Purchase
{
    /// <summary>
    /// Rules of buying: the cart, the purchase helper and service, wallet validity and guest
    /// check-out, each test over its own stubbed app.
    /// </summary>
    public class PurchaseRulesTests
    {
        /// <summary>
        /// Fixed server time; every stubbed clock and wallet date below is measured from it.
        /// </summary>
        private static readonly DateTime Now = new DateTime(2024, 5, 10, 9, 30, 0);

        /// <summary>The host's services as stubs, its server time <see cref="Now"/>.</summary>
        private static StubApp NewApp()
        {
            var app = new StubApp();
            app.Stub<ITimeService>().Answers["get_CurrentServerTime"] = _ => Now;
            return app;
        }

        /// <summary>
        /// Wraps content in a successful web API response with status 200, the only kind these
        /// stubs return.
        /// </summary>
        private static WebApiResponse<T, VasWebApiError> Ok<T>(T content) where T : class =>
            WebApiResponse<T, VasWebApiError>.CreateSuccessResponse(null, null, "", HttpStatusCode.OK, content);

        /// <summary>A product item whose begin is "now" (no start time to choose) and that the filter search prices.</summary>
        private static ProductItem Item(StubApp app, string gattungId)
        {
            var item = new ProductItem("group", null, null) { GattungId = gattungId, TariffId = "T1" };
            // A begin offset of zero days, so the item starts at once and needs no chosen start
            // time.
            item.Parameters.Add(new ProductParameterApp(ParamOnScreenTypeType.DepartureOffsetClass, 0, null, null)
            {
                SelectedValue = new BeginParameter(app, 0, TimeUnitType.Day, TimeUnitType.Day, false)
            });
            return item;
        }

        /// <summary>The purchase helper over stubs: the filter search answers each item with one product at its price below.</summary>
        private static PurchaseServiceHelper Helper(StubApp app, List<Order> placed, List<List<long>> savedPending)
        {
            var search = app.Stub<IProductSearchApi>();
            // Answers each filter search from ItemPrices; the filter must carry exactly one
            // external ident, as Single throws otherwise, and the priced product always has price
            // level A.
            search.Answers["FilteredProductsAnonymous"] = args =>
            {
                var gattungId = ((ProductFilter)args[1]).ProductIdentsExternal.Single();
                var amount = ItemPrices[gattungId];
                return Task.FromResult(Ok<IEnumerable<PricedProduct>>(new[]
                {
                    new PricedProduct { Ident = gattungId, IdentExternal = gattungId, Price = new Price { Amount = amount, PriceLevelIdent = "A" } }
                }));
            };
            var webApi = app.Stub<IVasWebApi>();
            webApi.Answers["get_ProductSearchApi"] = _ => app.GetService<IProductSearchApi>();
            // Every placed order is recorded and gets the same order number back.
            webApi.Answers["PlaceOrder"] = args =>
            {
                placed.Add((Order)args[0]);
                return Task.FromResult(Ok(new PlaceOrderResult { OrderNumber = 4711 }));
            };
            // Order number 1 is already pending before any purchase; each saved pending list is
            // recorded so a test can see what stayed pending.
            app.Stub<IPendingTransactionsHelper>().Answers["GetPendingTransactionsAsync"] = _ => Task.FromResult(new List<long> { 1 });
            app.Stub<IPendingTransactionsHelper>().Answers["SetPendingTransactionsAsync"] = args =>
            {
                savedPending.Add((List<long>)args[0]);
                return Task.FromResult(true);
            };
            return new PurchaseServiceHelper(app, app.GetService<IResourcesCacheService>(), app.GetService<IVasWebApi>(), app.GetService<ITimeService>(),
                app.GetService<IWalletService>(), app.GetService<IPendingTransactionsHelper>(), app.GetService<IBundleTicketService>(),
                app.GetService<IRecentTicketService>(), app.GetService<ICommonProductService>(), app.GetService<ITicketingServiceApp>(),
                app.GetService<IPayMethodsStrategy>(), new DuplexPurchaseHelper(app, new DuplexPurchaseHelperConfig { DuplexPurchaseBlockadeTimerInSeconds = 20 }),
                app.GetService<ITicketItemHelper>(), app.GetService<IUserStorage>());
        }

        /// <summary>
        /// Prices per ident: a cart of G1 and G2 totals 2.5 + 10 = 12.5, a single G3 costs 4.
        /// </summary>
        private static readonly Dictionary<string, decimal?> ItemPrices = new Dictionary<string, decimal?> { ["G1"] = 2.5m, ["G2"] = 10m, ["G3"] = 4m };

        /// <summary>The payment answers with the given error (the sales without tickets), or with the paid order whose sales hold their tickets.</summary>
        private static void PaymentAnswers(StubApp app, PayError? error)
        {
            // Only on success does each sale get an online ticket; on failure Success is false and
            // Error carries the given code, and the order answered is always the one passed in.
            app.Stub<IPayMethodsStrategy>().Answers["MakePayment"] = args =>
            {
                var payResult = app.Stub<IPayResult>();
                var order = (Order)args[0];
                if (error == null)
                    foreach (var sale in order.Sales) sale.OnlineTickets = new[] { new OnlineTicketDomainModel() };
                payResult.Answers["get_Success"] = _ => error == null;
                payResult.Answers["get_Error"] = _ => error ?? PayError.NoError;
                payResult.Answers["get_Order"] = _ => order;
                return Task.FromResult(app.GetService<IPayResult>());
            };
        }

        // Rule: the cart takes items until MaxItemCount; at the limit adding is disabled and a removal enables it again;
        // every change is reported, and only cart items are taken.
        [Fact]
        public void Cart_DisablesAddingAtItsLimit_AndReportsEveryChange()
        {
            var app = NewApp();
            // A limit of two items.
            var cart = new ShoppingCart(app, app.GetService<IFeatureFlags>(), new ShoppingCartConfig { MaxItemCount = 2 });
            var changes = 0;
            cart.ItemsChanged = () => changes++;
            var first = new ShoppingCartItem(Guid.NewGuid()) { ProductItem = Item(app, "G1") };

            cart.AddItem(first);
            // A stub, not a ShoppingCartItem: it is not taken, so the count stays 1 and adding
            // stays enabled.
            cart.AddItem(app.GetService<IShoppingCartItem>());
            Assert.True(cart.IsAddingEnabled);
            cart.AddItem(new ShoppingCartItem(Guid.NewGuid()) { ProductItem = Item(app, "G2") });
            Assert.Equal(2, cart.Count);
            Assert.False(cart.IsAddingEnabled);

            cart.RemoveItem(first);
            Assert.Equal(1, cart.Count);
            Assert.True(cart.IsAddingEnabled);
            // Three changes: the first add, the G2 add and the removal; the refused stub reports
            // none.
            Assert.Equal(3, changes);
        }

        // Rule: the cart keeps the items it was given in place of its own, whatever the caller then does with its list.
        [Fact]
        public void Cart_KeepsTheReplacedItems_WhenTheCallerClearsItsList()
        {
            var app = NewApp();
            var cart = new ShoppingCart(app, app.GetService<IFeatureFlags>());
            var items = new List<IShoppingCartItem> { new ShoppingCartItem(Guid.NewGuid()) { ProductItem = Item(app, "G1") } };

            // The caller's list is cleared after handing it over; a count of 1 shows the cart
            // holds its own copy of the entries.
            cart.ReplaceItems<ShoppingCartItem>(items);
            items.Clear();

            Assert.Equal(1, cart.Count);
        }

        // Review the cart. A ticket's row shows the area of its own fare level, not that of
        // another level of the same product class.
        [Fact]
        public void CartRow_ShowsTheAreaOfItsOwnFareLevel()
        {
            var app = NewApp();
            // Every resource lookup gives the same text, and a price level matches only itself.
            app.Stub<IResourcesCacheService>().Answers["GetResource"] = _ => "Single ticket";
            app.Stub<ICommonProductService>().Answers["MatchingPriceLevels"] = args => new[] { (string)args[0] };
            var item = new ShoppingCartItem(Guid.NewGuid()) { ProductItem = new ProductItem("group", Ralranor.App.Module.Ticketing.Text.TICKET_INFORMATION, null) { GattungId = "001-01", PriceLevelId = "55", TariffId = "T1" } };
            PricedProduct Offer(string level, string area) => new PricedProduct { IdentExternal = "001-01", Price = new Price { PriceLevelIdent = level }, SpatialValidityShort = area };

            // Two offers of the same product: level 57 with area ABC first, then level 55 with AB;
            // the item's level is 55, so the row must pass over the first offer and show AB.
            var row = new SingleTicketModel(app, item, new[] { Offer("57", "ABC"), Offer("55", "AB") });

            Assert.Equal("AB", row.SpatialValidityShort);
        }

        // Buying the cart places one order whose sales are numbered in cart order and whose total is the sum of
        // the items' prices; once paid, the order number no longer stays pending and the cart items become recent tickets.
        [Fact]
        public async Task CartPurchase_PlacesOneOrderWithTheSumOfItsSales_AndClearsThePendingEntry()
        {
            var app = NewApp();
            var placed = new List<Order>();
            var pending = new List<List<long>>();
            var helper = Helper(app, placed, pending);
            PaymentAnswers(app, null);
            var cart = new ShoppingCart(app, app.GetService<IFeatureFlags>());
            cart.AddItem(new ShoppingCartItem(Guid.NewGuid()) { ProductItem = Item(app, "G1") });
            cart.AddItem(new ShoppingCartItem(Guid.NewGuid()) { ProductItem = Item(app, "G2") });

            // The parameters carry the cart instead of a single product item.
            var result = await helper.DoPurchase(new PurchaseParameters { ShoppingCart = cart });

            Assert.False(result.HasError);
            var order = Assert.Single(placed);
            Assert.Equal(2, order.NumberOfProducts);
            // 2.5 for G1 plus 10 for G2.
            Assert.Equal(12.5m, order.TotalAmount);
            // Positions start at 1 in the order the items were added.
            Assert.Equal(new uint?[] { 1, 2 }, order.Sales.Select(s => s.ShoppingCartPositionNumber));
            Assert.Equal(4711, result.Order.OrderNumber);
            // One save, holding only the earlier 1: the new order number no longer stays pending
            // once paid.
            Assert.Equal(new long[] { 1 }, Assert.Single(pending));
            // One recent-ticket entry per cart item.
            Assert.Equal(2, app.Stub<IRecentTicketService>().Calls.Count(c => c.Name == nameof(IRecentTicketService.AddToRecentTicketsAsync)));
        }

        // Rule: a refused payment gives the purchase error of the same name, no order, and keeps the order number pending.
        [Theory]
        [InlineData(PayError.CreditCardNotAuthorized, PurchaseError.CreditCardNotAuthorized)]
        [InlineData(PayError.ConnectionLoss, PurchaseError.ConnectionLoss)]
        [InlineData(PayError.PaymentError, PurchaseError.UnknownError)]
        public async Task RefusedPayment_KeepsTheOrderPending_WithTheMatchingError(PayError payError, PurchaseError expected)
        {
            var app = NewApp();
            var pending = new List<List<long>>();
            var helper = Helper(app, new List<Order>(), pending);
            PaymentAnswers(app, payError);

            // The third row shows that a payment error with no purchase error of its own name
            // becomes UnknownError.
            var result = await helper.DoPurchase(new PurchaseParameters { ProductItem = Item(app, "G3") });

            Assert.True(result.HasError);
            Assert.Equal(expected, result.Error);
            Assert.Null(result.Order);
            // The saved list keeps the earlier 1 and adds the placed order's number, since the
            // order had been placed before its payment was refused.
            Assert.Equal(new long[] { 1, 4711 }, Assert.Single(pending));
        }

        // Rule: a ticket that can be bought once is refused while the wallet holds one of its kind; no order is placed.
        [Fact]
        public async Task SingleTicketAlreadyInTheWallet_IsRefusedBeforeAnyOrder()
        {
            var app = NewApp();
            var placed = new List<Order>();
            var helper = Helper(app, placed, new List<List<long>>());
            PaymentAnswers(app, null);
            var item = Item(app, "G3");
            item.MaxNumberPurchase = 1;
            // The wallet holds one G3 ticket, the item's own ident, and the item allows a single
            // purchase.
            app.Stub<IWalletService>().Answers["GetWalletDbItems"] = _ => new List<WalletItem> { new WalletItem { GattungsId = "G3" } };

            var result = await helper.DoPurchase(new PurchaseParameters { ProductItem = item });

            Assert.True(result.HasError);
            Assert.Equal(PurchaseError.ProductAlreadyBought, result.Error);
            // Nothing was placed, so the refusal comes before PlaceOrder.
            Assert.Empty(placed);
        }

        // Rule: the purchase service refuses a second purchase inside the blockade, a bad connection unless the caller
        // allows it, no connection, and a purchase of nothing; otherwise the helper's result is handed on.
        [Theory]
        [InlineData(5, ConnectivityError.GoodConnection, false, true, PurchaseError.DoubleTicketPurchaseInSpecifiedSpan, false)]
        [InlineData(30, ConnectivityError.GoodConnection, false, true, PurchaseError.TimeOut, true)]
        [InlineData(30, ConnectivityError.BadConnection, false, true, PurchaseError.BadInternetConnection, false)]
        [InlineData(30, ConnectivityError.BadConnection, true, true, PurchaseError.TimeOut, true)]
        [InlineData(30, ConnectivityError.NoConnection, true, true, PurchaseError.NoInternetConnection, false)]
        [InlineData(30, ConnectivityError.GoodConnection, false, false, PurchaseError.UnknownError, false)]
        public async Task PurchaseService_DecidesBeforeTheHelper(int secondsSinceLastPurchase, ConnectivityError connection, bool ignoreBadConnection,
            bool withItem, PurchaseError expected, bool helperCalled)
        {
            var app = NewApp();
            var duplex = new DuplexPurchaseHelper(app, new DuplexPurchaseHelperConfig { DuplexPurchaseBlockadeTimerInSeconds = 20 });
            // The last purchase is recorded while the clock still reads Now; the next line moves
            // the clock by the row's seconds, so against the 20-second blockade 5 seconds falls
            // inside and 30 outside.
            duplex.UpdateLastTimeBought();
            app.Stub<ITimeService>().Answers["get_CurrentServerTime"] = _ => Now.AddSeconds(secondsSinceLastPurchase);
            app.Stub<IConnectivityChecker>().Answers["CheckConnectionAsync"] = _ => Task.FromResult(connection);
            // The helper stub always fails with TimeOut, so an expected TimeOut shows the service
            // handed the helper's result on; every other error is the service's own and comes with
            // no helper call.
            app.Stub<IPurchaseServiceHelper>().Answers["DoPurchase"] = _ =>
                Task.FromResult(new PurchaseResult { HasError = true, Error = PurchaseError.TimeOut });
            var service = new PurchaseService(app, app.GetService<IConnectivityChecker>(), app.GetService<ITimeService>(), duplex);

            // With no item and nothing else in the way, the result is UnknownError without
            // reaching the helper.
            var result = await service.Purchase(new PurchaseParameters
            {
                IgnoreBadInternetConnection = ignoreBadConnection,
                ProductItem = withItem ? Item(app, "G1") : null
            });

            Assert.True(result.HasError);
            Assert.Equal(expected, result.Error);
            Assert.Equal(helperCalled, app.Stub<IPurchaseServiceHelper>().Calls.Any(c => c.Name == nameof(IPurchaseServiceHelper.DoPurchase)));
        }

        // Rule: a wallet entry counts for the logged-in user only while it is valid (incl. the grace period), has
        // plausible dates, is not expired, and was bought in the current system; cancelled and refunded tickets are invalid.
        [Fact]
        public void WalletItems_AreValidOnlyForTheirUser_System_AndLifetime()
        {
            var validator = new WalletItemValidator();
            WalletItem Ticket(Action<WalletItem> change = null)
            {
                // A baseline ticket that passes: its ValidTo lies 10 minutes before Now while
                // ValidToMax lies an hour after, which covers the grace period.
                var item = new WalletItem
                {
                    User = "ada@example.org",
                    ValidToMax = Now.AddHours(1),
                    BoughtInSystem = TargetSystem.Prod,
                    TicketStatus = TicketStatus.Created,
                    LayoutData = new CommonLayoutData { ValidFrom = Now.AddHours(-2), ValidTo = Now.AddMinutes(-10), PurchaseDate = Now.AddHours(-2) }
                };
                change?.Invoke(item);
                return item;
            }

            Assert.True(validator.ValidateWalletItem(Ticket(), "ada@example.org", TargetSystem.Prod, Now));
            // A ticket with no recorded system still counts.
            Assert.True(validator.ValidateWalletItem(Ticket(t => t.BoughtInSystem = null), "ada@example.org", TargetSystem.Prod, Now));
            Assert.False(validator.ValidateWalletItem(Ticket(), "bob@example.org", TargetSystem.Prod, Now));
            Assert.False(validator.ValidateWalletItem(Ticket(), "ada@example.org", TargetSystem.Test, Now));
            // ValidToMax equal to Now is already invalid, so the end itself is excluded.
            Assert.False(validator.ValidateWalletItem(Ticket(t => t.ValidToMax = Now), "ada@example.org", TargetSystem.Prod, Now));
            Assert.False(validator.ValidateWalletItem(Ticket(t => t.IsExpired = true), "ada@example.org", TargetSystem.Prod, Now));
            // A ValidTo three hours back lies before the ValidFrom two hours back, so the dates
            // are not plausible.
            Assert.False(validator.ValidateWalletItem(Ticket(t => t.LayoutData.ValidTo = Now.AddHours(-3)), "ada@example.org", TargetSystem.Prod, Now));

            var cancelled = Ticket(t => t.TicketStatus = TicketStatus.Cancelled);
            var refunded = Ticket(t => t.IsRefunded = true);
            // Only the baseline ticket passes; the cancelled and the refunded one drop out.
            var valid = validator.GetValidWalletItems(new List<WalletItem> { Ticket(), cancelled, refunded }, Now);
            Assert.Single(valid);
            // The invalid list keeps the input order.
            Assert.Equal(new[] { cancelled, refunded }, validator.GetInvalidWalletItems(new List<WalletItem> { Ticket(), cancelled, refunded }));
        }

        /// <summary>
        /// A check-out config with no default and a single guest-capable type whose start answers
        /// UnknownError with no model; LoginCheck answers false, so no user is logged in.
        /// </summary>
        private sealed class GuestOnly : CheckOutHelperConfig
        {
            public override SingleCheckOutTypeModel DefaultCheckOut => null;
            public override List<SingleCheckOutTypeModel> AvailableCheckOutTypes { get; } = new List<SingleCheckOutTypeModel>
            {
                // As the payment helper answers when the provider got nothing from the payment SDK.
                new SingleCheckOutTypeModel("PayPal", CheckOutType.PayPal, true, true, _ => Task.FromResult<(GuestCheckOutError, CheckOutResultModel)>((GuestCheckOutError.UnknownError, null)))
            };
            public override Task<bool> LoginCheck() => Task.FromResult(false);
            public override Task<ICheckOutOverviewViewModel> OpenCheckOutOverviewViewModel(CheckOutResultModel model) => null;
            public override Task<ICheckOutReviewViewModel> OpenCheckOutReviewViewModel(CheckOutResultModel model, CheckOutType type) => null;
        }

        // A guest check-out whose payment came to nothing ends in the check-out's failure, whose
        // text the cart shows.
        [Fact]
        public async Task GuestCheckOut_WhosePaymentCameToNothing_EndsInItsFailureText()
        {
            var app = NewApp();
            app.Stub<IFeatureFlags>().Answers["get_HasGuestCheckout"] = _ => true;
            // Resources echo their key, so the error text equals the key of the message chosen.
            app.Stub<IResourcesCacheService>().Answers["GetResource"] = args => args[0];
            var helper = new CheckOutHelper(app, app.GetService<IResourcesCacheService>(), app.GetService<IFeatureFlags>(),
                app.GetService<ITicketingServiceApp>(), app.GetService<ILoginHelper>(), app.GetService<IPaymentHelper>(), new GuestOnly());

            var result = await helper.CheckOut(new ProductItem("group", Ralranor.App.Module.Ticketing.Text.TICKET_INFORMATION, null));

            // The check-out ends in the UnknownError that its only type answered.
            Assert.Equal(CheckOutPrePurchaseResultError.UnknownError, result.Error);
            Assert.Equal("ALERT_UNKNOWN_ERROR", helper.ErrorInfoFromResult(result).ErrorText);
        }

        // Buy a ticket between two zones. A fare point search that also answers a zone-only
        // point (no station) still gives the stops of the zones' assigned stations.
        [Fact]
        public void FarePoints_OfZonesWithAssignedStops_SkipAZoneOnlyPoint()
        {
            var start = new StartParameter(null) { TariffZone = new TariffZone { Ident = "Z1", AssignedStations = new List<string> { "de:01002:1" } } };
            var dest = new DestParameter(null) { TariffZone = new TariffZone { Ident = "Z2", AssignedStations = new List<string> { "de:01002:2" } } };
            // A point with a zone but no station, listed first in the search result.
            var zoneOnly = new TariffPoint { TariffPointIdent = "Z9", Tariffzone = new TariffPointElement { Ident = "Z9" } };
            var from = new TariffPoint { TariffPointIdent = "A", Station = new TariffPointElement { Ident = "A", Ifopt = "de:01002:1" } };
            var to = new TariffPoint { TariffPointIdent = "B", Station = new TariffPointElement { Ident = "B", Ifopt = "de:01002:2" } };

            // The search's points go in that order with the zone idents Z1 and Z2; the result is
            // the pair of station points whose Ifopt values are among the zones' assigned
            // stations.
            var found = PurchaseServiceHelper.GetTariffPointsFromWebApiResult(start, dest, new[] { zoneOnly, from, to }, "", "Z1", "", "Z2");

            Assert.Equal((from, to), found);
        }

        // Buy a ticket from a chosen stop, with no destination. Its sale starts at the stop
        // that the fare point search finds.
        [Fact]
        public async Task AStartOnlyTicket_IsSoldFromTheFoundStop()
        {
            var app = NewApp();
            var item = Item(app, "G1");
            // The start with station S1 sits under a DepartureTime type, next to the begin
            // parameter that Item adds.
            item.Parameters.Add(new ProductParameterApp(ParamOnScreenTypeType.DepartureTime, 1, null, null) { SelectedValue = new StartParameter(null) { Station = new Station { Ident = "S1" } } });
            var stop = new TariffPoint { TariffPointIdent = "S1", Station = new TariffPointElement { Ident = "S1" } };
            // The fare point search answers with one station point, S1.
            app.Stub<IProductSearchApi>().Answers["TariffPoints"] = _ => Task.FromResult(Ok<IEnumerable<TariffPoint>>(new[] { stop }));

            var (sale, error) = await Helper(app, new List<Order>(), new List<List<long>>()).CreateSaleAsync(item);

            // No error, and the sale's fare point relation starts at the point the search
            // returned.
            Assert.Equal((PurchaseError.NoError, stop), (error, sale?.TariffPointRelation?.TariffPointStart));
        }

        // A guest check-out whose payment provider starts without the payer's data is not done.
        [Fact]
        public async Task GuestCheckOut_StartedWithoutThePayersData_IsIncomplete()
        {
            // A bare app: this test sets no server time.
            var app = new StubApp();
            // Resources end in a format placeholder, so any formatted text has a slot to fill.
            app.Stub<IResourcesCacheService>().Answers["GetResource"] = args => args[0] + " {0}";
            // The provider answers with a stub result that has none of the payer's data set.
            app.Stub<IGuestCheckoutPaymentProvider>().Answers["GuestCheckoutStart"] = _ => Task.FromResult(app.GetService<IGuestCheckOutPayMethodResult>());
            var helper = new CheckOutPaymentHelper(app.GetService<IResourcesCacheService>(), app.GetService<IConnectivityChecker>());

            var (error, model) = await helper.GetPayMethodTask(app, new CheckOutResultModel("", 0, null) { SelectedCheckOutType = CheckOutType.PayPal },
                "PayPal", app.GetService<IGuestCheckoutPaymentProvider>());
            // No model comes back with the CheckOutIncomplete error.
            Assert.Equal((GuestCheckOutError.CheckOutIncomplete, null), (error, model));
        }
    }
}
