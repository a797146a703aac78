/*
 * Starts the app. When the feature flags are DordalioFeatureFlags with HasCiboNrw set and no
 * stored entry marks the onboarding as used, a four-page onboarding appears first; its finish
 * handler saves the used state and then opens the main view. Otherwise the main view opens
 * directly. Opening the main view picks the first tab from the deep link, the stored wallets or
 * the selected starting view model, presents the view, and then consumes any pending notification
 * and deep link. Background checks then start without being awaited: a login, a trip resume and a
 * one-time reset of stored pay methods.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.Settings;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.ViewModels.Onboarding;
using Ralranor.App.Common.ViewModels.RelationalTicketShop;
using Ralranor.App.Common.Payment;
using Ralranor.App.Common.Wallet;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.Services;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.PeldaVia.Contracts;
using Ralranor.App.PeldaVia.Models;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Dordalio.Services;
using Ralranor.App.Dordalio.Settings;
using Ralranor.App.Dordalio.ViewModels;
using Ralranor.App.Dordalio.ViewModels.CiboViewModels;
using Ralranor.App.Dordalio.ViewModels.CiboViewModels.Onboarding;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Dordalio.Models;
using Ralranor.App.Common.Models;
using Ralranor.App.Dordalio.Theme;
using Ralranor.Api.Core.Extensions;
using Ralranor.App.Common.Enquiry.ViewModels;
using INotificationService = Ralranor.App.Core.Contracts.INotificationService;

namespace Ralranor.App.Dordalio.Commands
{
    /// <summary>
    /// App start command for dordalio which includes also onboarding.
    /// </summary>
    public class DordalioAppStartCommand : BaseAppStartCommand
    {
        /// <summary>
        /// App always reads the current CoreApp. The base class instead receives the ICoreApp
        /// resolved from the passed context at construction.
        /// </summary>
        protected IAppContext App => CoreApp.Current;
        /// <summary>
        /// Key-value store that holds the onboarding entry. It is resolved once in the constructor
        /// and used by HasAlreadyBeenDisplayed and SaveNewDisplayedState.
        /// </summary>
        private readonly IKeyValueDatabase _dataBase;

        public DordalioAppStartCommand(IAppContext app) : base(app.Resolve<ICoreApp>())
        {
            _dataBase = App.Resolve<IKeyValueDatabase>();
        }

        /// <summary>
        /// The tab choice runs in this order. A non-blank deep link selects the ticket shop.
        /// Otherwise, any stored wallet selects the wallet tab. Otherwise the starting view model
        /// setting decides, and the enquiry tab stays as the default when that setting returns null
        /// or a value with no case below.
        /// </summary>
        protected virtual async Task OpenMainViewModel()
        {
            var mainViewModel = App.Resolve<MainViewModel>();
            var wallets = App.Resolve<IWalletService>().GetWalletDbItems();
            var hasNotification = false;

            if (!string.IsNullOrWhiteSpace(CoreApp.DeepLink))
            {
                hasNotification = true;
            }

            var tabIndex = mainViewModel.Tabs.GetTabIndex<IDefaultEnquiryViewModel>();
            if (wallets.Count > 0 && !hasNotification)
            {
                tabIndex = mainViewModel.Tabs.GetTabIndex<WalletViewModel>();
            }
            else if (hasNotification)
            {
                tabIndex = mainViewModel.Tabs.GetTabIndex<IRelationalTicketShopViewModel>();
            }
            else
            {
                var startingViewModel = await StartingViewModelListSelectionMenuItem.ChangeSelectedStartingViewModelIfNeeded();
                if (startingViewModel != null)
                {
                    switch (startingViewModel.StartingViewModel)
                    {
                        case SelectableStartingViewModel.EnquiryViewModel:
                            tabIndex = mainViewModel.Tabs.GetTabIndex<IDefaultEnquiryViewModel>();
                            break;
                        case SelectableStartingViewModel.StationMonitorViewModel:
                            tabIndex = mainViewModel.Tabs.GetTabIndex<IBaseStationMonitorViewModel>();
                            break;
                        case SelectableStartingViewModel.WalletViewModel:
                            tabIndex = mainViewModel.Tabs.GetTabIndex<WalletViewModel>();
                            break;
                        case SelectableStartingViewModel.RelationalTicketShopViewModel:
                            tabIndex = mainViewModel.Tabs.GetTabIndex<IRelationalTicketShopViewModel>();
                            break;
                        case SelectableStartingViewModel.MyDordalioViewModel:
                            tabIndex = mainViewModel.Tabs.GetTabIndex<MyDordalioViewModel>();
                            break;
                        case SelectableStartingViewModel.CheckInCheckOutViewModel:
                            tabIndex = mainViewModel.Tabs.GetTabIndex<DordalioCheckInAndCheckedInViewModel>();
                            break;
                    }
                }
            }

            // GetTabIndex yields -1 when no tab of that type exists, and the first tab is used
            // then. Example: with no wallets and no deep link, the setting is MyDordalioViewModel
            // but that tab is absent, so -1 becomes 0.
            mainViewModel.CurrentTabIndex = tabIndex == -1 ? 0 : tabIndex;

            await App.Presenter.PresentMainViewAsync(mainViewModel);

            // A pending notification runs once. Its task executes only if the service can build a
            // notification object. The stored notification is deleted and the item cleared whether
            // or not such an object was created.
            var notificationItem = CoreApp.NotificationItem;
            if (notificationItem != null)
            {
                var notificationService = App.Resolve<INotificationService>();
                var ciboNotificationService = CoreApp.GetService<CiboNotificationService>();
                var notification = ciboNotificationService?.CreateNotification(notificationItem.Id, notificationItem.Message);

                if (notification != null)
                {
                    await notification.ExecuteTask.Execute();
                }

                notificationService.DeleteNotification(notificationItem.Id);
                CoreApp.NotificationItem = null;
            }
            
            // The deep link is handed to the shop tab and cleared only if the chosen tab is the
            // shop; otherwise CoreApp.DeepLink stays set. The shop initialization is not awaited.
            if (!string.IsNullOrWhiteSpace(CoreApp.DeepLink))
            {
                if (mainViewModel.Tabs[tabIndex] is IRelationalTicketShopViewModel relationalTicketShopViewModel)
                {
                    relationalTicketShopViewModel.InitializeFromDeepLink().DoNotWait();
                    CoreApp.DeepLink = null;
                }
            }

            // Started last, after the main view is presented and the notification handled.
            PerformAppStartedChecks(App);
        }

        // For all Perform Checks and what ever there will come, that wont do the user wait until the process is complete
        // Case for waiting: all depending tasks e.g. on Productbilds or some depending downloadable data
        // PerformAppStartedChecks was created instead using Task.WhenAll or Task.WhenAny
        private void PerformAppStartedChecks(IAppContext app)
        {
            // Both sets of checks are started without awaiting, so OpenMainViewModel returns
            // before they finish.
            CommonInitialization.PerformAppStartedChecks(CoreApp).DoNotWait();
            PerformAppStartedChecksAsync(App).DoNotWait();
        }

        /// <summary>
        /// The login and trip resume run only when the HasCiboNrw flag is set. The pay method reset
        /// runs only when a payment helper, a ticketing session and the database are all available.
        /// </summary>
        private async Task PerformAppStartedChecksAsync(IAppContext app)
        {
            if (App.Resolve<IFeatureFlags>() is DordalioFeatureFlags featureFlags && featureFlags.HasCiboNrw)
            {
                var ciboService = app.Resolve<IPeldaViaService>();
                
                // CiboLogin
                var ciboLoginService = CoreApp.GetService<DordalioCiboLoginService>();
                if (ciboLoginService != null)
                {
                    await ciboLoginService.DoLogin<CiboCheckInData>(null);
                }
                
                // This is just needed so that we can display it at the my dordalio screen   
                await ciboService.ResumeCurrentTrip();
            }
            
            var paymentHelper = app.Resolve<IPaymentHelper>();
            if (paymentHelper != null)
                if (app.Resolve<ITicketingService>()?.Session != null)
                {
                    var db = app.Resolve<IKeyValueDatabase>();
                    if (db != null)
                    {
                        // Paymentvalues got changed to LogPay if Braintree was selected before 4.17.3 it got no reload.
                        // According to this something must be cached in the Database.
                        // In that case the current preferred and all other paymethods will be deleted.
                        // After that all PayMethods get reloaded from LogPay
                        var flagName = "BraintreeLogPayMigrationPayMethodsReloadFlag";
                        // A null value means the reset has not yet completed with this database.
                        // The flag is written as true only after every step below has finished, so
                        // an exception part-way leaves it null and the reset runs again on the
                        // next start.
                        var value = await db.GetValueAsync<bool?>(flagName);

                        if (value == null)
                        {
                            // delete current preferred method and all other usable methods
                            await paymentHelper.DeleteCurrentPreferredPayMethodAsync();
                            await paymentHelper.DeleteAllPayMethodsAsync();

                            // perform login to get usable methods
                            await paymentHelper.GetPayMethodModelsAsync();

                            // set preferred method to null if current selected method is not available anymore
                            var preferredMethod = await paymentHelper.GetFavoritePayMethodAsync();
                            // Clears the favourite when it has no WebApiPayMethod after the
                            // reload, which includes having no favourite at all. The cast fixes
                            // the parameter type of the null argument.
                            if (preferredMethod?.WebApiPayMethod == null)
                            {
                                await paymentHelper.SetFavoritePayMethodAsync((Module.Ticketing.Contracts.Payment.IPayMethod)null);
                            }

                            await db.SetValueAsync<bool?>(flagName, true);
                        }
                    }
                }
                
        }

        /// <summary>
        /// Runs the base start logic, then returns the task that presents either the onboarding or
        /// the main view.
        /// </summary>
        protected override Task OnExecute(params object[] parameters)
        {
            base.OnExecute(parameters);
            // The onboarding is shown only when the HasCiboNrw flag is set and while no stored
            // entry marks it as used.
            if (App.Resolve<IFeatureFlags>() is DordalioFeatureFlags featureFlags && featureFlags.HasCiboNrw && !HasAlreadyBeenDisplayed(CommonConfigValues.CIBO_ONBOARDING_IS_USED))
            {
                var onboardingViewModel = new OnboardingViewModel(CoreApp)
                {
                    DoneButtonColors = new ButtonColorsModel(new ButtonColors(DordalioColor.CiboOnboardingSkip, DordalioColor.CiboOnboardingBackground))
                };
                // Finishing saves the used state before opening the main view. The save result is
                // not checked, so a failed save still opens the main view and the onboarding is
                // shown again on the next start.
                onboardingViewModel.OnBoardingFinished = async () =>
                {
                    await SaveNewDisplayedState(true, CommonConfigValues.CIBO_ONBOARDING_IS_USED);
                    await OpenMainViewModel();
                };

                // The pages appear in the order they are added, and each one receives the
                // onboarding view model.
                onboardingViewModel.Tabs.Add(new FirstOnboardingViewModel(App, onboardingViewModel));
                onboardingViewModel.Tabs.Add(new SecondOnboardingViewModel(App, onboardingViewModel));
                onboardingViewModel.Tabs.Add(new ThirdOnboardingViewModel(App, onboardingViewModel));
                onboardingViewModel.Tabs.Add(new FourthOnboardingViewModel(App, onboardingViewModel));
                return App.Presenter.PresentMainViewAsync(onboardingViewModel);
            }
            else
            {
                return OpenMainViewModel();
            }
        }

        /// <summary>
        /// The configuration maps the key to the database key. A missing entry counts as not
        /// displayed, so the onboarding is shown.
        /// </summary>
        private bool HasAlreadyBeenDisplayed(CommonConfigValues key)
        {
            return _dataBase.GetValue<SettingDbEntry>(App.Resolve<IConfiguration>().GetValue<string>(key))?.IsUsed ?? false;
        }

        /// <summary>
        /// Writes a SettingDbEntry whose Id is the database key. Returns false and logs an error
        /// when the store reports failure.
        /// </summary>
        private async Task<bool> SaveNewDisplayedState(bool newState, CommonConfigValues key)
        {
            var configKey = App.Resolve<IConfiguration>().GetValue<string>(key);

            var success = await _dataBase.SetValueAsync(configKey, new SettingDbEntry { Id = configKey, IsUsed = newState });
            if (!success)
            {
                Log.Error("AppStartCommand - OnBoarding Value konnte nicht gespeichert werden");
                return false;
            }

            return true;
        }
    }
}
