/*
 * Builds the login/registration entry screen as a fixed list of menu items and wires its buttons
 * to dialogs. A feature flag picks the layout: a combined login-or-register button plus a
 * privacy-policy link, or separate login and register buttons. Each button runs a local function
 * that resolves a view model from CoreApp and presents it as a dialog. After login, a callback
 * runs the follow-up steps and then closes this screen. After registration, the registration
 * dialog is closed and a success alert is shown.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralranor.Api.Core.Extensions;
using Ralranor.App.Norravia.Settings;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Payment;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.UserTracking;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.UITest.Shared;
using Ralranor.App.UITest.Shared.Norravia;
using Ticketing = Ralranor.App.Module.Ticketing;

namespace Ralranor.App.Norravia.ViewModels
{
    public class NorraviaLoginRegistrationViewModel : LoginRegistrationViewModel, INorraviaLoginRegistrationViewModel
    {
        public NorraviaLoginRegistrationViewModel(ICoreApp coreApp, IPlatformService platformService, IFeatureFlags featureFlags, IUserTracker userTracker = null, IUserTrackerPageAssociation pageAssociation = null)
            : base(coreApp)
        {
            Title = GetResString(NorraviaText.MYBVG_TITLE);

            // The subtitle text uses size 18 on iOS and 16 on other platforms.
            var colors = new StyledTextMenuItem(null)
            {
                Text = GetResString(NorraviaText.MYBVG_SUBTITLE),
                TextSize = platformService.GetPlatform() == Platform.iOS ? 18 : 16
            };

            // When featureFlags is not NorraviaFeatureFlags (null included), this is false and the
            // register button layout is used.
            var useSso2Enabled = featureFlags is NorraviaFeatureFlags norraviaFeatures && norraviaFeatures.UseSSO2;

            // With SSO2 the login button gets the combined login-or-register title, because no
            // separate register button is added in that layout.
            var loginButton = new StyledButtonMenuItem(CoreApp, LoginButtonColors)
            {
                ButtonCommand = new AsyncCommand(ShowLogin),
                Title = useSso2Enabled
                            ? GetResString(NorraviaText.LOGIN_OR_REGISTER)
                            : GetResString(Ticketing.Text.LOGIN)
            };
            
            var signUpButton = new StyledButtonMenuItem(CoreApp, RegisterButtonColors)
            {
                ButtonCommand = new AsyncCommand(ShowRegistration), 
                Title = GetResString(Ticketing.Text.REGISTER),
                TestAutomationId = "RegisterButtonTestAutomationId"
            };

            // The list order is the display order: subtitle, then login button, then the
            // layout-specific items below.
            var menuItems = new List<MenuItem>
            {
                colors,
                loginButton
            };

            // The SSO2 layout adds a 20-unit spacer and an HTML privacy text item. Clicking that
            // item resolves ITermsHelper at click time and opens the data protection view.
            if (useSso2Enabled)
            {
                menuItems.Add(new StyledPlaceholderMenuItem(CoreApp) {Spacing = 20});
                menuItems.Add(new StyledTextMenuItem(null)
                {
                    TestAutomationId = (string)UITestAutomation.RegistrationView.DataProtectionTextId, 
                    Text = GetResString(Ticketing.Text.PRIVACY_POLICY_HERE),
                    Title = GetResString(Ticketing.Text.PRIVACY_POLICY_HERE),
                    HasHtmlContent = true,
                    TextSize = CoreApp.GetService<IPlatformService>().GetPlatform() == Platform.iOS ? 18 : 16,
                    ClickCommand = new AsyncCommand(() => CoreApp.GetService<ITermsHelper>().OpenDataProtectionCommand())
                });
            }
            else
            {
                menuItems.Add(signUpButton);
            }

            // The list is wrapped once here, so the items stay as built in the constructor.
            MenuItems = new InMemoryDataSource<MenuItem>(menuItems);

            // The steps run in order: raise LoginFinished, then await the pay-method load if an
            // IPaymentHelper is registered. Next, start the ticket store refresh without awaiting
            // it, passing the app log to DoNotWait. The dialog holding this screen is dismissed
            // only after these steps.
            async Task OnLoginFinished()
            {
                if (LoginFinished != null)
                    await LoginFinished.Invoke();

                var payMethodHelper = CoreApp.GetService<IPaymentHelper>();
                if (payMethodHelper != null)
                    await payMethodHelper.GetPayMethodModelsAsync();

                var refreshService = CoreApp.GetService<ITicketStore>();
                refreshService?.RefreshTicketStoreAsync().DoNotWait(CoreApp.AppLog);

                await Presenter.DismissDialogAsync(this);
            }

            // A fresh ILoginViewModel is resolved on each press and given OnLoginFinished as its
            // completion callback before it is presented.
            async Task ShowLogin()
            {
                var loginVm = CoreApp.GetService<ILoginViewModel>();
                loginVm.Setup(OnLoginFinished);
                await Presenter.PresentDialogAsync(loginVm);
            }

            // The completion lambda captures registerVm, so SetupCompletionAction can dismiss that
            // exact dialog instance.
            async Task ShowRegistration()
            {
                var registerVm = CoreApp.GetService<IRegistrationViewModel>();
                registerVm.Setup(() => SetupCompletionAction(registerVm));
                await Presenter.PresentDialogAsync(registerVm);
            }

            // The registration dialog is dismissed before the success alert is shown. The alert
            // gets localized title, message and OK texts plus the tracker and page path from the
            // constructor.
            async Task SetupCompletionAction(IViewModel registerVm)
            {
                await Presenter.DismissDialogAsync(registerVm);

                var title = GetResString(Ticketing.Text.ALERT);
                var description = GetResString(Ticketing.Text.REGISTRATION_SUCCESSFULL_MESSAGE);
                var ok = GetResString(Ticketing.Text.OK);

                // pageAssociation may be null, since the constructor lets it default to null; the
                // page path is then passed as null.
                await Presenter.ShowMessageAsync(userTracker, pageAssociation?.GetSpecialPagePath(SpecialPageTrackType.LoginRegistration), description, title,
                    UITestAutomation.Account.REGISTRATION_SUCCESSFULL, ok);
            }
        }
    }
}
