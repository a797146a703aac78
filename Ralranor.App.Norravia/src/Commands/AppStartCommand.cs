/*
 * Runs the app's launch sequence: it registers the app shortcuts, then goes straight to the main
 * screen or first shows a three-page onboarding flow. Two flags are kept as OnBoardingDbEntry rows
 * in the key-value database, under keys read from the configuration: whether onboarding has
 * finished and whether the tracking-consent dialog has been shown. Once onboarding is done, the
 * main view is presented with a chosen start tab. Any pending shortcut, notification and deep link
 * on CoreApp is then handled in that order, followed by the consent step. Last, the app-started
 * checks are started without being awaited.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.Api.Core.Extensions;
using Ralranor.App.Norravia.Utilities;
using Ralranor.App.Norravia.Settings;
using Ralranor.App.Norravia.ViewModels;
using Ralranor.App.Norravia.ViewModels.Onboarding;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.ProductPresentation;
using Ralranor.App.Common.Settings;
using Ralranor.App.Common.SpecialTickets;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.ViewModels.Onboarding;
using Ralranor.App.Common.Wallet;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.UITest.Shared;
using Ralranor.App.UITest.Shared.Norravia;

namespace Ralranor.App.Norravia.Commands
{
    public class AppStartCommand : BaseAppStartCommand
    {
        /// <summary>
        /// Store for the two "already displayed" flags read by HasAlreadyBeenDisplayed and written
        /// by SaveNewDisplayedState.
        /// </summary>
        private readonly IKeyValueDatabase _dataBase;
        private readonly NorraviaFeatureFlags _featureFlags;

        public AppStartCommand(
            ICoreApp coreApp,
            IKeyValueDatabase keyValueDatabase,
            IFeatureFlags featureFlags)
            : base(coreApp)
        {
            _dataBase = keyValueDatabase;
            // Null if the registered flags are not NorraviaFeatureFlags; OpenConsentViewModel then
            // throws when it reads ShowConsentView.
            _featureFlags = featureFlags as NorraviaFeatureFlags;
        }

        /// <summary>
        /// Shortcuts are registered before the onboarding branch, so they exist on both paths and
        /// are ready when CheckForShortCutItem later looks up a selected shortcut.
        /// </summary>
        protected override Task OnExecute(params object[] parameters)
        {
            base.OnExecute(parameters);
            var applicationShortCuts = CoreApp.GetService<IAppShortCuts>();
            applicationShortCuts.AddShortCuts(CoreApp.GetService<IAppShortCutsProvider>().GetShortCutItems());

            // A returning user skips onboarding; Startup then runs the same consent and check
            // steps that the onboarding callback runs, minus saving the flag.
            if (HasAlreadyBeenDisplayed(CommonConfigValues.IS_ONBOARDING_FINISHED))
            {
                return Startup();
            }

            var onbardingFrameViewModel = CoreApp.GetService<IOnboardingFrameViewModel>();
            // The finished flag is saved before the main view opens, so a restart after this point
            // skips onboarding even if the consent step does not complete.
            onbardingFrameViewModel.OnBoardingFinished = async () =>
            {
                await SaveNewDisplayedState(true, CommonConfigValues.IS_ONBOARDING_FINISHED);
                await OpenConsentViewModel();
                // The checks run in the background and are not awaited, so the callback returns as
                // soon as the consent step is done; failures go to the app log.
                Api.Core.Extensions.TaskExtensions.DoNotWait(CommonInitialization.PerformAppStartedChecks(CoreApp), CoreApp.AppLog);
            };

            var firstViewModel = CoreApp.GetService<IFirstOnboardingViewModel>();
            var secondViewModel = CoreApp.GetService<ISecondOnboardingViewModel>();
            var thirdViewModel = CoreApp.GetService<IThirdOnboardingViewModel>();

            // Each page gets the frame before being added as a tab, so every page can reach the
            // shared frame.
            firstViewModel.Setup(onbardingFrameViewModel);
            secondViewModel.Setup(onbardingFrameViewModel);
            thirdViewModel.Setup(onbardingFrameViewModel);

            onbardingFrameViewModel.Tabs.Add(firstViewModel);
            onbardingFrameViewModel.Tabs.Add(secondViewModel);
            onbardingFrameViewModel.Tabs.Add(thirdViewModel);

            // On this path the returned task completes once the onboarding frame is shown; the
            // rest of startup runs later from OnBoardingFinished.
            return CoreApp.GetService<IPresenter>().PresentMainViewAsync(onbardingFrameViewModel);
        }

        /// <summary>
        /// Always presents the main view first, then decides whether consent UI is needed. If the
        /// feature flag is off or the platform status is already AUTHORIZED or DENIED, nothing more
        /// happens. If the app dialog was shown before and the status is NOT_DECIDED, the system
        /// prompt is requested directly. Otherwise the app's own consent dialog is shown once.
        /// </summary>
        private async Task OpenConsentViewModel()
        {
            var platformTrackingService = CoreApp.GetService<IPlatformTrackingService>();
            await OpenMainViewModel();

            // With no platform tracking service the status checks are skipped, so only the feature
            // flag and the stored flag decide.
            if (!_featureFlags.ShowConsentView ||
                (platformTrackingService != null &&
                 (platformTrackingService.GetCurrentAuthorizationStatus() == TrackingAuthorizationStatus.AUTHORIZED ||
                  platformTrackingService.GetCurrentAuthorizationStatus() == TrackingAuthorizationStatus.DENIED)))
            {
                return;
            }

            if (HasAlreadyBeenDisplayed(CommonConfigValues.HAS_SHOWN_TRACKING_CONSENT) &&
                platformTrackingService != null &&
                platformTrackingService.GetCurrentAuthorizationStatus() == TrackingAuthorizationStatus.NOT_DECIDED)
            {
                await platformTrackingService.RequestTrackingAuthorization();
                return;
            }

            // The dialog was shown before but the status is not NOT_DECIDED, or there is no
            // platform service, so there is nothing to ask.
            if (HasAlreadyBeenDisplayed(CommonConfigValues.HAS_SHOWN_TRACKING_CONSENT))
            {
                return;
            }

            var vm = CoreApp.GetService<INorraviaTrackingConsentViewModel>();

            // The callback saves the flag first, so the dialog is never shown again even if the
            // user dismisses it without agreeing. The system prompt follows only when the user
            // agreed and the platform status is still NOT_DECIDED.
            vm.Setup(async trackingState =>
            {
                await SaveNewDisplayedState(true, CommonConfigValues.HAS_SHOWN_TRACKING_CONSENT);
                await CoreApp.GetService<IPresenter>().DismissDialogAsync(CoreApp.GetService<IPresenter>().TopViewModel);

                if (platformTrackingService != null &&
                    platformTrackingService.GetCurrentAuthorizationStatus() == TrackingAuthorizationStatus.NOT_DECIDED
                    && trackingState)
                {
                    await platformTrackingService.RequestTrackingAuthorization();
                }
            });

            await CoreApp.GetService<IPresenter>().PresentDialogAsync(vm);
        }

        private async Task OpenMainViewModel()
        {
            // Picks the start tab: the ticket shop by default, or the wallet when the database
            // holds at least one wallet item, e.g. 0 items gives the shop and 2 items give the
            // wallet.
            var vm = CoreApp.GetService<IMainViewModel>();
            var walletService = CoreApp.GetService<IWalletService>();
            var walletItems = walletService.GetWalletDbItems();


            var currentTabIndex = vm.Tabs.GetTabIndex<ITicketShopViewModel>();
            if (walletItems.Count > 0)
            {
                currentTabIndex = vm.Tabs.GetTabIndex<IWalletViewModel>();
            }

            vm.CurrentTabIndex = currentTabIndex;

            await CoreApp.GetService<IPresenter>().PresentMainViewAsync(vm);

            // These run after the main view is presented, so any dialog or command they open
            // appears on top of it.
            await CheckForShortCutItem();
            await CheckForNotification(walletItems);
            await CheckForDeepLink();
        }

        /// <summary>
        /// Runs the shortcut the app was launched with, matched by ShortCutType against
        /// CoreApp.SelectedShortcutTypeId.
        /// </summary>
        private async Task CheckForShortCutItem()
        {
            var shortCutService = CoreApp.GetService<IAppShortCuts>();

            if (!string.IsNullOrWhiteSpace(CoreApp.SelectedShortcutTypeId) && shortCutService != null)
            {
                var shortCutItem = shortCutService.Items.FirstOrDefault(sc => sc.ShortCutType == CoreApp.SelectedShortcutTypeId);

                if (shortCutItem != null)
                {
                    // Cleared before executing so the same shortcut is not run again on a later
                    // check; when no item matches, the id is left set.
                    CoreApp.SelectedShortcutTypeId = null;
                    await shortCutItem.Execute();
                }
            }
        }

        /// <summary>
        /// Handles a launch notification only when the wallet is non-empty and the notification
        /// helper, notification service and bundle ticket service are all available; otherwise
        /// CoreApp.NotificationItem is left as it is.
        /// </summary>
        private async Task CheckForNotification(List<WalletItem> walletItems)
        {
            if (CoreApp.NotificationItem != null)
            {
                if (walletItems?.Count > 0)
                {
                    if (CoreApp.GetService<INotificationHelper>() is NorraviaNotificationHelper norraviaNotificationHelper)
                    {
                        var notificationService = CoreApp.GetService<INotificationService>();
                        if (notificationService != null)
                        {
                            var specialTicketService = CoreApp.GetService<IBundleTicketService>();
                            if (specialTicketService != null)
                            {
                                var specialTickets = specialTicketService.GetBundleTickets();

                                var notificationId = CoreApp.NotificationItem.Id;
                                // Matches the notification id against the wallet items and the
                                // bundle tickets; a blank result means no match, and then no
                                // command is run.
                                var gattungsId = norraviaNotificationHelper.CheckForGattungsIdMatch(notificationId, walletItems, specialTickets);
                                
                                if (!string.IsNullOrWhiteSpace(gattungsId))
                                {
                                    var cmd = norraviaNotificationHelper.GetNotificationCommand(gattungsId);
                                    if (cmd != null)
                                    {
                                        await cmd.Execute();
                                    }
                                }

                                // The notification is deleted and cleared whether or not a command
                                // was found, so it is handled only once.
                                notificationService.DeleteNotification(CoreApp.NotificationItem.Id);
                                CoreApp.NotificationItem = null;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Single sign-on hosts open the configured web view with redirect after all dialogs are
        /// dismissed; any other link goes to the enquiry deep-link service to open the ticket shop.
        /// </summary>
        private async Task CheckForDeepLink()
        {
            if (!string.IsNullOrWhiteSpace(CoreApp.DeepLink))
            {
                var startUri = new Uri(CoreApp.DeepLink);
                
                // The host is tested by prefix and suffix, so any subdomain between them also
                // matches.
                if (startUri.Host.StartsWith("ticketapp-sso") && startUri.Host.EndsWith("transit-operator.example"))
                {
                    if (CoreApp.GetService<IConfiguration>() is NorraviaConfiguration configuration)
                    {
                        var redirectUri = new Uri(configuration.SSO_REDIRECT_URI);
                        if (redirectUri != null && 
                            CoreApp.GetService<IPresenter>() != null)
                        {
                            await CoreApp.GetService<IPresenter>().DismissAllDialogsAsync();
                            
                            var webViewWithRedirectModel = CoreApp.GetService<INorraviaWebViewWithRedirectModel>();
                            webViewWithRedirectModel.Setup(startUri, redirectUri);
                            await CoreApp.GetService<IPresenter>().PresentDialogAsync(webViewWithRedirectModel);
                        }
                    }
                }
                else
                {
                    var deepLinkService = CoreApp.GetService<Ralranor.App.Common.Enquiry.Contracts.IEnquiryDeepLinkService>();
                    if (deepLinkService != null)
                    {
                        await deepLinkService.OpenTicketShop(CoreApp.DeepLink);
                    }
                }
            }

            // The link is cleared on every path that reaches here, including when no service
            // handled it.
            CoreApp.DeepLink = null;
        }

        /// <summary>
        /// The enum key is mapped through the configuration to the database key; a missing row
        /// counts as not yet displayed.
        /// </summary>
        private bool HasAlreadyBeenDisplayed(CommonConfigValues key)
        {
            var databaseKey = CoreApp.GetService<IConfiguration>().GetValue<string>(key);
            var isDisplayed = _dataBase.GetValue<OnBoardingDbEntry>(databaseKey);

            return isDisplayed != null && isDisplayed.HasAlreadyBeenDisplayed;
        }

        /// <summary>
        /// Writes one row per flag, with the database key also used as the row Id, so a later write
        /// replaces the earlier value. A failed write is logged and returns false.
        /// </summary>
        private async Task<bool> SaveNewDisplayedState(bool newState, CommonConfigValues key)
        {
            var databaseKey = CoreApp.GetService<IConfiguration>().GetValue<string>(key);

            var newValue = new OnBoardingDbEntry
            {
                Id = databaseKey,
                HasAlreadyBeenDisplayed = newState
            };

            if (!await _dataBase.SetValueAsync(databaseKey, newValue))
            {
                CoreApp.AppLog.Error("AppStartCommand - OnBoarding Value konnte nicht gespeichert werden");

                return false;
            }

            return true;
        }

        /// <summary>
        /// Path for users who have already finished onboarding: consent, then background checks.
        /// </summary>
        private async Task Startup()
        {
            await OpenConsentViewModel();
            CommonInitialization.PerformAppStartedChecks(CoreApp).DoNotWait(CoreApp.AppLog);
        }

        /// <summary>
        /// Row type for the displayed flags; Value is not set anywhere in this class.
        /// </summary>
        public class OnBoardingDbEntry : IKeyValueDatabaseEntry
        {
            public bool HasAlreadyBeenDisplayed { get; set; }

            public string Value { get; set; }

            /// <summary>
            /// Primary key, so there is at most one row per configuration key.
            /// </summary>
            [SQLite.PrimaryKey]
            public string Id { get; set; }
        }
    }
}
