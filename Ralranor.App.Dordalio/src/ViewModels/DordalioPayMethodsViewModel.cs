/*
 * Replaces the base payment-method list with the given methods followed by a placeholder, an add
 * button and another placeholder. The constructor calls the override with an empty list, so the
 * screen first shows only those three items. The add button reuses AddItem.ButtonCommand from the
 * base view model.
 */
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Module.Ticketing;
using System.Collections.Generic;
using System.Linq;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Core.Menus;
using Ralranor.App.Common.Payment;

namespace Ralranor.App.Dordalio.ViewModels
{
    public sealed class DordalioPayMethodsViewModel : PayMethodsViewModel
    {
        protected IAppContext App => CoreApp.Current;
        private readonly StyledButtonMenuItem _addButton;

        public DordalioPayMethodsViewModel(IAppContext app, PayMethodsViewModelInitType initType = PayMethodsViewModelInitType.Default)  : base(app.Resolve<ICoreApp>(), app.Resolve<IPaymentHelper>())
        {
            InitType = initType;
            Title = App.GetResString(Text.PAYMENT_METHODS);

            _addButton = new StyledButtonMenuItem(CoreApp)
            {
                TestAutomationId = "AddPayMethodButton",
                Title = App.GetResString(Text.ADD),
                ButtonCommand = AddItem.ButtonCommand,
            };

            UpdatePayMethodList(new List<MenuItem>());
        }

        protected override void UpdatePayMethodList(IEnumerable<MenuItem> paymethods)
        {
            PayMethods.ReplaceAll(
                paymethods
                    .Append(new StyledPlaceholderMenuItem(CoreApp))
                    .Append(_addButton)
                    .Append(new StyledPlaceholderMenuItem(CoreApp)));
            // Signals a MenuItems change after PayMethods is replaced, so bindings refresh the
            // shown list.
            OnManyPropertiesChanged(nameof(MenuItems));
        }
    }
}
