/*
 * Offers PayPal registration in a dialog with a future-payment switch, a placeholder and an add
 * button. The button runs an AddPayPalCommand whose pay method type follows the switch. It then
 * copies that command's RegistrationSuccessful flag and dismisses the view only when the flag is
 * true.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Payment;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.UITest.Shared;
using Ralranor.App.Common.ViewModels.Settings;

namespace Ralranor.App.Common.ViewModels.Payment
{
    public class PayPalViewModel : MenuViewModel, IPayPalViewModel
    {
        /// <summary>
        /// Defaults to on, so PayPalFuture is requested unless the user turns it off.
        /// </summary>
        private SwitchItem _futurePaymentSwitch;

        /// <summary>
        /// Passed through to the AddPayPalCommand created on each tap.
        /// </summary>
        public IPayMethodsViewModel PayMethodsVm { get; set; }

        public PayPalViewModel(ICoreApp coreApp) : base(coreApp)
        {
            this.Title = GetResString(Text.NEW_PAYMETHOD);

            this.BackImage = CommonImageRessource.ICON_NAV_BACK;
            this.BackCommand = new AsyncCommand(async () =>
            {
                await Presenter.DismissDialogAsync(this);
            });

            this.Header = GetResString(Text.PAYPAL_FUTURE_PAYMENT_HEADER);

            this.SetupDataSource();
        }

        public StyledButtonMenuItem AddPayPalButtonItem { get; private set; }
        private ICommand PayPalCommand { get; set; }

        public bool RegistrationSuccessful { get; private set; }

        private void SetupDataSource()
        {
            _futurePaymentSwitch = new StyledSwitchMenuItem(null)
            {
                Title = GetResString(Text.PAYPAL_FUTURE_PAYMENT_DESCRIPTION),
                State = true
            };

            var place = new StyledPlaceholderMenuItem(CoreApp);

            AddPayPalButtonItem = new StyledButtonMenuItem(CoreApp, null) 
            { 
                TestAutomationId = "AddPayPalButton",
                Title = GetResString(Text.ADD_PAYPAL)          
            };

            PayPalCommand = new AsyncCommand(AddPayPalButtonItem, async () =>
            {
                // The switch is read at tap time: on gives PayPalFuture, off gives plain PayPal.
                PayMethodType type = _futurePaymentSwitch.State ? PayMethodType.PayPalFuture : PayMethodType.PayPal;
                AddPayPalCommand payPalCmd = new AddPayPalCommand(CoreApp, type, PayMethodsVm);
                await payPalCmd.Execute(System.Array.Empty<object>());
                // Overwritten on every tap with the outcome of the latest command.
                this.RegistrationSuccessful = payPalCmd.RegistrationSuccessful;

                // On failure the view stays open for another attempt.
                if (RegistrationSuccessful)
                {
                    await Presenter.DismissDialogAsync(this);
                }
            });

            AddPayPalButtonItem.ButtonCommand = PayPalCommand;

            var menuItems = new ObservableList<MenuItem> { _futurePaymentSwitch, place, AddPayPalButtonItem };
            this.MenuItems = new InMemoryDataSource<MenuItem>(menuItems);
        }
    }
}
