/*
 * Tests how the product dialog's parameters, the product item and the dialog's view models react
 * to choices, using DispatchProxy doubles for service interfaces. A double sends every interface
 * call to a handler, so a test can record the call's name and arguments, change the item as a side
 * effect, and return the item for Task<ProductItem> calls. ParameterConfig's colours are static
 * shared state, and the constructor sets them to three distinct instances so that colour results
 * can be checked by reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Ralranor.App.Common.ProductPresentation.Commands;
using Ralranor.App.Common.ProductPresentation.ProductDialog;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.Services;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing.Stations;
using Xunit;

namespace Ralranor.Tests.Common.ProductPresentation
{
    /// <summary>
    /// Rules of the product dialog's parameters: the app's product item, the price-level and
    /// start choices, and the dialog's handling of a changed choice.
    /// </summary>
    public class ProductParameterTests
    {
        /// <summary>
        /// These are separate instances, so Assert.Same shows exactly which configured colour a
        /// parameter chose.
        /// </summary>
        private static readonly IColor Normal = new CommonColor("normal");
        private static readonly IColor Attention = new CommonColor("attention");
        private static readonly IColor Inactive = new CommonColor("inactive");

        /// <summary>Interface double: every call goes to Handler, which defaults to null.</summary>
        public class Double : DispatchProxy
        {
            /// <summary>
            /// With the default handler, every call returns null, including calls whose return type
            /// is a Task.
            /// </summary>
            public Func<MethodInfo, object[], object> Handler = (method, args) => null;

            protected override object Invoke(MethodInfo method, object[] args) => Handler(method, args);
        }

        /// <summary>
        /// The proxy is cast through object because the generic T cannot be cast to Double
        /// directly, and a null handler keeps the default.
        /// </summary>
        private static T Make<T>(Func<MethodInfo, object[], object> handler = null)
        {
            var proxy = DispatchProxy.Create<T, Double>();
            if (handler != null)
            {
                ((Double)(object)proxy).Handler = handler;
            }

            return proxy;
        }

        /// <summary>
        /// xUnit creates a new instance for each test, so the static colours are set again before
        /// every test.
        /// </summary>
        public ProductParameterTests()
        {
            ParameterConfig.DefaultTextColor = Normal;
            ParameterConfig.AttentionTextColor = Attention;
            ParameterConfig.InactiveTextColor = Inactive;
        }

        [Fact]
        public void BundleAndStripesTicketsStayOutOfTheCartAndEntitlementsLeftAreMaxMinusActivated()
        {
            // A new item can go into the cart, but a bundle or stripes ticket cannot.
            // EntitlementsLeft is MaxEntitlements minus EntitlementsActivated: 5 - 2 = 3.
            var item = new ProductItem("G1", null, null);
            Assert.True(item.AddToShoppingCartAvailable);

            item.IsBundleTicket = true;
            Assert.False(item.AddToShoppingCartAvailable);
            item.IsBundleTicket = false;
            item.IsStripesTicket = true;
            Assert.False(item.AddToShoppingCartAvailable);

            item.MaxEntitlements = 5;
            item.EntitlementsActivated = 2;
            item.Price = 2.5m;
            Assert.Equal(3, item.EntitlementsLeft);
            Assert.Equal(2.5m, item.Price);
        }

        [Fact]
        public void ParametersTakeTheirPositionOncePerTypeAndAChosenPriceLevelFillsItsParameter()
        {
            // The start is added first, but Parameters lists them by position: price level (1)
            // before start (2).
            var item = new ProductItem("G1", null, null);
            var start = new ProductParameterApp(ParamOnScreenTypeType.StartStation, 2, null, null);
            var priceLevel = new ProductParameterApp(ParamOnScreenTypeType.PriceLevel, 1, null, null);
            item.AddParameter(start);
            item.AddParameter(priceLevel);
            Assert.Equal(new[] { ParamOnScreenTypeType.PriceLevel, ParamOnScreenTypeType.StartStation }, item.Parameters.Select(p => p.Type));

            var level = new PriceLevelParameter("B", "Level B");
            // A second price-level parameter keeps the count at 2 and leaves the original
            // priceLevel non-empty. The selected value goes into the existing parameter of that
            // type.
            item.AddParameter(new ProductParameterApp(ParamOnScreenTypeType.PriceLevel, 1, null, null) { SelectedValue = level });

            Assert.Equal(2, item.Parameters.Count);
            Assert.Same(level, item.GetParameter(ParamOnScreenTypeType.Pricelevel));
            Assert.False(priceLevel.IsEmpty);
            // The start still has no value, so not every parameter is set, and Begin was never
            // added, so it is null.
            Assert.False(item.AllParametersSet);
            Assert.Null(item.GetParameter(ParamOnScreenTypeType.Begin));

            // A locked price level keeps its icon colour; other locked choices are greyed.
            priceLevel.IsEnabled = false;
            Assert.Same(Normal, priceLevel.IconColor);
        }

        [Fact]
        public void AStartIsEmptyAndInTheAttentionColourUntilAStationIsChosen()
        {
            // With no station, the start counts as empty and its text uses the attention colour.
            // Choosing a station switches it to the normal colour and shows the station's name.
            var start = new StartParameter(null);
            var parameter = new ProductParameterApp(ParamOnScreenTypeType.StartStation, 1, null, null) { SelectedValue = start };
            parameter.IsEnabled = true;
            Assert.True(parameter.IsEmpty);
            Assert.Same(Attention, start.SelectedItemStringColor);

            start.Station = new Station { Name = "Hauptbahnhof" };

            Assert.False(parameter.IsEmpty);
            Assert.Same(Normal, start.SelectedItemStringColor);
            Assert.Equal("Hauptbahnhof", start.SelectedItemAsString);
            parameter.IsEnabled = false;
            Assert.Same(Inactive, parameter.IconColor);
        }

        [Fact]
        public async Task AChangedStartGoesToTheStartChoiceAndBuyingWaitsForTheNewValidation()
        {
            var item = new ProductItem("G1", null, null);
            var calls = new List<(string Name, object[] Args)>();
            bool? buyableDuringChoice = null;
            // Records each call in order. It also captures whether the item was buyable at the
            // moment the start choice opened, and lets Validate make the item buyable.
            // Task<ProductItem> methods get the same item back; every other call gets null.
            object Answer(MethodInfo method, object[] args)
            {
                calls.Add((method.Name, args));
                if (method.Name == "SelectStartParameter")
                {
                    buyableDuringChoice = item.CanBeBoughtOrActivated;
                }

                if (method.Name == "Validate")
                {
                    item.CanBeBoughtOrActivated = true;
                }

                return method.ReturnType == typeof(Task<ProductItem>) ? Task.FromResult(item) : null;
            }

            var coreApp = Make<ICoreApp>();
            var vm = new ProductDisplayViewModel(coreApp, Make<ICommonProductService>(Answer), Make<IProductParameterCommands>(Answer),
                null, null, null, null, new DuplexPurchaseHelper(coreApp, new DuplexPurchaseHelperConfig()), null,
                Make<Ralranor.App.Common.ShoppingCart.IShoppingCart>(), null, null);
            // Clearing after Setup leaves only the calls caused by the changed parameter.
            vm.Setup(item, null);
            calls.Clear();

            var start = new ProductParameterApp(ParamOnScreenTypeType.StartStation, 1, null, null) { SelectedValue = new StartParameter(null) };
            await vm.SelectedParameterValueChanged(new object[] { start });

            // The start choice comes first, then enabling the parameters, then validation. Buying
            // was off while the choice was open, and it is on again only after Validate.
            Assert.Equal(new[] { "SelectStartParameter", "EnableProductParameters", "Validate" }, calls.Select(c => c.Name));
            Assert.False(buyableDuringChoice);
            // Not opened from a favourite: the allowed options come from the web API.
            Assert.True((bool)calls[1].Args[2]);
            Assert.True(vm.IsBuyingEnabled);
        }

        // A new passenger type prices the product again, and the buy button is told the new
        // price, though the services hand back the same item and a list dialog's choice prices it later.
        [Fact]
        public async Task AChangedPriceLevelTellsTheBuyButtonTheNewPrice()
        {
            // The services return this same instance, so only Validate's change of the price from
            // 2.5 to 1.5 reveals a new price.
            var item = new ProductItem("G1", null, null) { Price = 2.5m };
            object Answer(MethodInfo method, object[] args)
            {
                if (method.Name == "Validate")
                {
                    item.Price = 1.5m;
                }

                return method.ReturnType == typeof(Task<ProductItem>) ? Task.FromResult(item) : null;
            }

            var coreApp = Make<ICoreApp>();
            var vm = new ProductDisplayViewModel(coreApp, Make<ICommonProductService>(Answer), Make<IProductParameterCommands>(Answer),
                null, null, null, null, new DuplexPurchaseHelper(coreApp, new DuplexPurchaseHelperConfig()), null,
                Make<Ralranor.App.Common.ShoppingCart.IShoppingCart>(), null, null);
            vm.Setup(item, null);
            var told = new List<decimal>();
            // Captures the item's price each time the view model reports a new buy-button label.
            vm.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(vm.BuyTicketButtonLabel))
                {
                    told.Add(vm.ProductItem.Price);
                }
            };

            await vm.SelectedParameterValueChanged(new object[] { new ProductParameterApp(ParamOnScreenTypeType.PriceLevel, 1, null, null) });
            Assert.Equal(1.5m, told.Last());
            // A choice in a parameter's own list dialog prices the item once that dialog closes.
            item.Price = 0.9m;
            Assert.Equal(0.9m, told.Last());
        }

        /// <summary>
        /// Counts reloads instead of reloading, and ignores bundle-ticket changes.
        /// </summary>
        private sealed class Shop : Ralranor.App.Common.ProductPresentation.BaseTicketShopViewModel
        {
            public int Reloads;

            public Shop(ICommonProductService productService)
                : base(new StubApp(), Make<Ralranor.App.Common.ShoppingCart.IShoppingCart>(), productService, null, null,
                    Make<Ralranor.App.Common.SpecialTickets.IBundleTicketStore>(), null, null, null) { }

            public override Task ReloadTicketShop()
            {
                Reloads++;
                return Task.CompletedTask;
            }

            protected override void BundleTicketsChanged(object sender, EventArgs e) { }
        }

        // A closed shop dialog no longer reloads when the product service asks; shown again, it does.
        [Fact]
        public async Task AClosedShopNoLongerReloadsForTheProductService_UntilItIsShownAgain()
        {
            // The double records the handlers passed to the event's add and remove accessors, so
            // the test can raise the service's reload event as a real event would.
            EventHandler reload = null;
            var service = Make<ICommonProductService>((method, args) =>
            {
                if (method.Name == "add_OnReloadTicketShop") reload += (EventHandler)args[0];
                if (method.Name == "remove_OnReloadTicketShop") reload -= (EventHandler)args[0];
                return null;
            });
            var shop = new Shop(service);
            // Each Invoke raises the reload event. The count stays at 1 after dismissal and
            // reaches 2 only after the shop is presented again.
            shop.NotifyPresentation();
            reload?.Invoke(service, EventArgs.Empty);
            Assert.Equal(1, shop.Reloads);

            await shop.NotifyDismissAsync();
            reload?.Invoke(service, EventArgs.Empty);
            Assert.Equal(1, shop.Reloads);

            shop.NotifyPresentation();
            reload?.Invoke(service, EventArgs.Empty);
            Assert.Equal(2, shop.Reloads);
        }
    }
}
