/*
 * Checks rules of several view models built directly over StubApp stubs: PIN setup confirmation,
 * the shopping cart filled from the product dialog, prepaid pay-method registration, and the pay
 * methods offered for registration. The cart test shares one ShoppingCart between the dialog and
 * two cart view models, so what the dialog adds and what a reopened cart shows come from the same
 * store. The prepaid test wires real input validation and a real MenuItemCreator into the app, so
 * the form's fields are validated as in the app, and it records what the ticketing service is
 * asked to create.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Ralranor.App.Common.AuslagernTicketingModul;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.MenuItems.Interfaces;
using Ralranor.App.Common.Payment;
using Ralranor.App.Common.ProductPresentation.Commands;
using Ralranor.App.Common.ProductPresentation.ProductDialog;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.Services;
using Ralranor.App.Common.ShoppingCart;
using Ralranor.App.Common.ViewModels.ShoppingCart;
using Ralranor.App.Common.ViewModels.Payment;
using Ralranor.App.Common.ViewModels.PinViewModels;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.InputValidation;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.Menus;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;
using Ralranor.App.Module.TicketingApp;
using Ralranor.Tests.Ticketing;
using Xunit;

namespace Ralranor.Tests.Common.ViewModels
{
    public class ViewModelRulesTests
    {
        // Rule: a new PIN is taken only when the confirmation matches; a wrong confirmation keeps the first entry.
        [Fact]
        public async Task PinSetup_TakesThePinOnlyWhenTheConfirmationMatches()
        {
            var app = new StubApp();
            var vm = new PinSetupViewModel(app, app.GetService<IFeatureFlags>());

            // First entry: 1234.
            vm.Pin = "1234";
            await vm.ValidatePinCommand.Execute();
            // The confirmation 4321 differs, so an error is shown and there is no result.
            vm.Pin = "4321";
            await vm.ValidatePinCommand.Execute();
            Assert.True(vm.PinErrorEnabled);
            Assert.False(vm.PinSetupResult);

            // 1234 matches the first entry, which was kept, so it is taken and the error is
            // cleared.
            vm.Pin = "1234";
            await vm.ValidatePinCommand.Execute();
            Assert.True(vm.PinSetupResult);
            Assert.False(vm.PinErrorEnabled);
            Assert.Equal("1234", vm.NewPin);
        }

        // The dialog puts what it shows into the cart; a later choice in the dialog leaves
        // that entry as it was, so the cart shows each ticket with its own price and the sum.
        [Fact]
        public async Task TheCart_KeepsEachAddedTicketAsChosen_WithItsOwnPriceInTheCountAndSum()
        {
            var app = new StubApp();
            // Keys come back with a {0} placeholder, so the header shows the key followed by its
            // count.
            app.Stub<IResourcesCacheService>().Answers["GetResource"] = args => args[0] + " {0}";
            // CalculatePrice answers 1, so the 7.5 and 4 in the rows below do not come from this
            // answer.
            app.Stub<ICommonProductService>().Answers["CalculatePrice"] = _ => Task.FromResult(1m);
            app.Stub<Ralranor.App.Module.TicketingApp.Resources.ITextResourcesCache>().Answers["GetResource"] = _ => Ralranor.App.Module.Ticketing.Text.TICKET_INFORMATION;
            var cart = new ShoppingCart(app, app.GetService<IFeatureFlags>());
            // The dialog gets the cart; its other dependencies are null.
            var dialog = new ProductDisplayViewModel(app, app.GetService<ICommonProductService>(), app.GetService<IProductParameterCommands>(),
                null, null, null, null, null, null, cart, null, null);
            var item = new ProductItem("TK", Ralranor.App.Module.Ticketing.Text.TICKET_INFORMATION, null) { GattungId = "TK", PriceLevelId = "ERW", Price = 7.5m };
            dialog.Setup(item, null);
            // First add: level ERW at 7.5.
            await dialog.AddItemToShoppingCartCommand.Execute();
            (item.PriceLevelId, item.Price) = ("KIND", 4m);
            // The same item object now reads KIND at 4 and is added again; the first entry still
            // shows ERW and 7.5 below, so each add keeps its own state in the cart.
            await dialog.AddItemToShoppingCartCommand.Execute();

            var vm = new ShoppingCartViewModel(app, app.GetService<ITicketingServiceApp>(), app.GetService<ITimeService>(),
                app.GetService<ICommonProductService>(), cart, app.GetService<IPaymentHelper>());
            Assert.True(await vm.FillShoppingCart());
            var rows = vm.MenuItems.OfType<SingleTicketModel>().ToList();
            Assert.Equal(new[] { ("ERW", 7.5m), ("KIND", 4m) }, rows.Select(r => (r.CartItem.ProductItem.PriceLevelId, r.Price)));
            // Two tickets; their sum, 7.5 + 4 = 11.5, starts the buy button's label in the current
            // culture's number format.
            Assert.Equal("TICKETS_IN_SHOPPING_CART 2", vm.Header);
            Assert.StartsWith($"{11.5m:N}", vm.BuyNowButtonLabel);

            // "+" and "-" recount the header and sum; a reopened cart keeps a row's units as its
            // amount, and deleting that row leaves the other row and its count.
            await vm.AddTicketCommand.Execute(rows[0]);
            // Two "+" and one "-" on the ERW row leave it at 2 units: 3 tickets in all, and 2 ×
            // 7.5 + 4 = 19.
            await vm.AddTicketCommand.Execute(rows[0]);
            await vm.SubtractTicketCommand.Execute(rows[0]);
            Assert.Equal("TICKETS_IN_SHOPPING_CART 3", vm.Header);
            Assert.StartsWith($"{19m:N}", vm.BuyNowButtonLabel);
            // A second view model over the same cart.
            var reopened = new ShoppingCartViewModel(app, app.GetService<ITicketingServiceApp>(), app.GetService<ITimeService>(),
                app.GetService<ICommonProductService>(), cart, app.GetService<IPaymentHelper>());
            await reopened.FillShoppingCart();
            var reopenedRows = reopened.MenuItems.OfType<SingleTicketModel>().ToDictionary(r => r.CartItem.ProductItem.PriceLevelId);
            // ERW reopens as one row with amount 2 rather than as two rows.
            Assert.Equal((2, 1), (reopenedRows["ERW"].Amount, reopenedRows["KIND"].Amount));
            // Deleting the ERW row removes all its units from the cart.
            await reopened.DeleteTicketCommand.Execute(reopenedRows["ERW"]);
            Assert.Equal("KIND", Assert.Single(cart.GetItems()).ProductItem.PriceLevelId);
            // With one ticket left the single-item text is used, and its placeholder stays
            // unfilled.
            Assert.Equal("SHOPPING_CART_SINGLE_ITEM {0}", reopened.Header);
            Assert.StartsWith($"{4m:N}", reopened.BuyNowButtonLabel);
        }

        // Registering a prepaid wallet sends the form to the ticketing service only once every field is valid.
        [Fact]
        public async Task Prepaid_IsRegisteredOnlyWithValidInput_WithTheParsedBirthDate()
        {
            // Name checks read code page 1252, which a phone has and .NET serves only once the host registers it.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            var app = new StubApp();
            app.Stub<IResourcesCacheService>().Answers["GetResource"] = args => args[0];
            app.Stub<ITimeService>().Answers["get_CurrentServerTime"] = _ => new DateTime(2024, 5, 10);
            // Real validation against the pinned server time; the menu item creator registered
            // next builds the form's fields with it.
            var validation = new InputDataValidation(app.GetService<ITimeService>(), new InputDataValidationConfig());
            app.Services[typeof(IMenuItemCreator)] = new MenuItemCreator(app, app.GetService<IResourcesCacheService>(), app.GetService<IPlatformService>(), validation);

            var session = app.Stub<ISession>();
            // The e-mail sent with the registration comes from the session's credentials.
            session.Answers["get_Credentials"] = _ => new Credentials { Email = "ada@example.org" };
            var ticketing = app.Stub<ITicketingServiceApp>();
            ticketing.Answers["get_Session"] = _ => app.GetService<ISession>();
            var sent = new List<IPayMethodCreationParameters>();
            var result = app.Stub<IResult<IPayMethod, ICreatePayMethodError>>();
            result.Answers["get_Success"] = _ => true;
            result.Answers["get_Content"] = _ => app.GetService<IPayMethod>();
            // args[0] holds the creation parameters; each call is recorded and answered with
            // success.
            ticketing.Answers["CreatePayMethod"] = args =>
            {
                sent.Add((IPayMethodCreationParameters)args[0]);
                return Task.FromResult(app.GetService<IResult<IPayMethod, ICreatePayMethodError>>());
            };

            var vm = new PrepaidViewModel(app, validation, app.GetService<ITicketingServiceApp>(), app.GetService<IPlatformService>(),
                app.GetService<IPaymentHelper>(), app.GetService<IConnectivityChecker>(), app.GetService<IUserService>(),
                app.GetService<IFeatureFlags>(), app.GetService<IKeyValueDatabase>());
            // Every field except the birth date gets valid input.
            var form = vm.PmMenuItems;
            form.FirstNameItem.Text = "Ada";
            form.LastNameItem.Text = "Lovelace";
            form.StreetItem.Text = "Hauptstrasse";
            form.HouseNumberItem.Text = "1";
            form.PostalCodeItem.Text = "12345";
            form.CityItem.Text = "Berlin";

            // A birth date after the pinned server time.
            form.BirthDayItem.Text = "05.03.2030";
            // The button is enabled, yet pressing it sends nothing, so the check happens on
            // submission.
            Assert.True(form.AddButton.IsEnabled);
            await form.AddButton.ButtonCommand.Execute();
            Assert.Empty(sent);
            Assert.False(vm.RegistrationSuccessful);

            // Read day first: 05.03 is day 5 of month 3.
            form.BirthDayItem.Text = "05.03.1990";
            await form.AddButton.ButtonCommand.Execute();
            var prepaid = Assert.IsType<PrepaidCreationParameters>(Assert.Single(sent));
            // The parsed date, the first name, the session e-mail, and country code de, which no
            // field set.
            Assert.Equal((new DateTime(1990, 3, 5), "Ada", "ada@example.org", "de"), (prepaid.BirthDate, prepaid.FirstName, prepaid.EMail, prepaid.CountryCode));
            Assert.True(vm.RegistrationSuccessful);
        }

        // An external SEPA pay method that the service offers is listed for registration.
        [Fact]
        public async Task Registration_ListsAnExternalSepaPayMethod()
        {
            var app = new StubApp();
            // The service offers only an external SEPA type.
            app.Stub<ITicketingServiceApp>().Answers["GetAvailablePayMethodTypesAndModesForCreation"] = _ =>
                Task.FromResult<IEnumerable<PayMethodDefinition>>(new[] { new PayMethodDefinition { Type = PayMethodType.ExternalSepa } });
            var vm = new RegisterPayMethodViewModel(app, app.GetService<ITicketingServiceApp>());

            await vm.NotifyPresentationCompletedAsync();
            // Exactly one menu item, and it is the view model's SepaItem.
            Assert.Same(vm.SepaItem, Assert.Single(vm.MenuItems.OfType<MenuItem>()));
        }
    }
}
