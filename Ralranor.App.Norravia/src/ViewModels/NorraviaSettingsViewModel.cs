/*
 * Extends the shared settings screen with a Norravia title, a user-tracking switch and, behind a
 * feature flag, a single sign-on path for resetting the PIN. UpdateList builds the whole menu in a
 * fresh list and swaps it in with one ReplaceAll. Account sections need a session, Change and
 * Reset PIN need the PIN switch on, and the legal section needs a tracker and its flag. The
 * replaced reset-PIN command logs out through LogoutForPinReset, opens a web view on the SSO URL
 * and, when the redirect yields a login code, signs in with it. The tracking switch loads its
 * state after presentation completes.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.Api.Core.Extensions;
using Ralranor.Api.Core.Utilities;
using Ralranor.App.Norravia.Settings;
using Ralranor.App.Norravia.Utilities;
using Ralranor.App.Common.AuslagernTicketingModul;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.UserTracker;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.UserTracking;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.UITest.Shared;

namespace Ralranor.App.Norravia.ViewModels
{
	public class NorraviaSettingsViewModel : SettingsViewModel, INorraviaSettingsViewModel
	{
        /// <summary>
        /// One instance lives as long as the view model, so every UpdateList reinserts the same
        /// switch with the state loaded in OnNotifyPresentationCompletedAsync.
        /// </summary>
        private readonly UserTrackerSwitch _userTrackerSwitch;
        private readonly IFeatureFlags _featureFlags;
        private readonly IUserTracker _userTracker;

        public NorraviaSettingsViewModel(
            ICoreApp coreApp,
            IKeyValueDatabase keyValueDatabase,
            IPinService pinService,
            ILogsService logsService,
            IFingerprintService fingerprintService,
            ITicketingServiceApp ticketingServiceApp,
            IUserService userService,
            IPlatformService platformService,
            IPermissionHelper permissionHelper,
            IGlobalCommands globalCommands,
            IConfiguration configuration,
            IFeatureFlags featureFlags,
            IUserTracker userTracker,
            ITermsHelper termsHelper
            ) : base(
                coreApp,
                keyValueDatabase,
                pinService,
                logsService,
                fingerprintService,
                ticketingServiceApp,
                userService,
                platformService,
                permissionHelper,
                globalCommands,
                configuration)
		{
			_featureFlags = featureFlags;
			_userTracker = userTracker;
			Title = GetResString(NorraviaText.MYBVG_TITLE);
			_userTrackerSwitch = new UserTrackerSwitch(coreApp);
			// Tapping the title or the subtitle runs the same action and opens the tracking
			// information.
			_userTrackerSwitch.SubtitleCommand =
				new AsyncCommand(this,
					async () => await termsHelper.OpenTrackingInfoCommand());
			_userTrackerSwitch.TitleCommand =
				new AsyncCommand(this,
					async () => await termsHelper.OpenTrackingInfoCommand());
			// On Android both texts use 17, the same size UpdateList gives section headers there.
			if (platformService.GetPlatform() == Platform.Android)
			{
				_userTrackerSwitch.TitleSize = 17;
				_userTrackerSwitch.SubtitleSize = 17;
			}


            // The single sign-on PIN reset replaces the inherited Reset PIN command only when the
            // flag is on and the configuration is the Norravia type. The Uri constructor throws
            // here if SSO_REDIRECT_URI is null or malformed.
            if (featureFlags is NorraviaFeatureFlags bvgfeatureFlags)
            {
                if (bvgfeatureFlags.UseSSO2 && configuration is Norravia.Settings.NorraviaConfiguration norraviaConfiguration && new Uri(norraviaConfiguration.SSO_REDIRECT_URI) is Uri redirectUri)
                {

                    ResetPinButton.ButtonCommand = new AsyncCommand(async () =>
                    {
                        // Takes the email from the current session's credentials and falls back to
                        // the last login user name; it is read before LogoutForPinReset runs.
                        var email = (CoreApp.GetService<ITicketingServiceApp>()).Session?.Credentials?.Email ?? CoreApp.GetService<IAccountService>().UserNameLastLogin;
                        await LogoutForPinReset();

                        var vmSSO = CoreApp.GetService<INorraviaWebViewWithRedirectModel>();
                        // The auth URL is built from the configuration, the backend system type
                        // and the email; redirectUri is the one parsed in the condition above.
                        vmSSO.Setup(NorraviaSSOHelper.SSOAuthUrl(norraviaConfiguration, CoreApp.GetService<ITicketingServiceApp>().BackgroundSystemType, email), redirectUri);
                        await Presenter.PresentDialogAsync(vmSSO);

                        // Only a string result leads to a login with the code as token; otherwise
                        // the command ends here.
                        if (NorraviaSSOHelper.FindCodeForLoginRedirect(vmSSO.RedirectResult) is string codeForLogin)
                        {
                            await Settings.NorraviaCommonInitialization.ExternalLoginActionAsync(CoreApp, new Module.Ticketing.TicketingService.Models.Account.Credentials { Token = codeForLogin }, true, false);
                        }
                    });
                }
            }

        }

        async Task LogoutForPinReset()
        {
            var ticketingService = CoreApp.GetService<ITicketingServiceApp>();

            // Guest and express-checkout sessions get a warning first; when both flags are true,
            // the guest message and test id are used.
            if (ticketingService.Session.IsPseudonymous || ticketingService.Session.IsExpressCheckOutUser)
            {
                var alertMessage = ticketingService.Session.IsPseudonymous ? GetResString(Text.GUEST_CHECKOUT_LOGOUT_WARNING) : GetResString(Text.EXPRESS_CHECKOUT_LOGOUT_WARNING);

                UITestAutomation.Id AlertIdForTest = ticketingService.Session.IsPseudonymous ? UITestAutomation.GUEST_CHECKOUT_LOGOUT_WARNING : UITestAutomation.EXPRESS_CHECKOUT_LOGOUT_WARNING;

                // YES is index 0 and NO index 1, so NO or any other result returns before Logout
                // is called.
                if (await Presenter.ShowMessageAsync(alertMessage, GetResString(Text.WARNING), AlertIdForTest, new string[] { GetResString(Text.YES), GetResString(Text.NO) }) != 0)
                    return;
            }

            await CoreApp.GetService<IAccountService>().Logout();

        }

        protected override async Task UpdateList()
        {
            var listToReplace = new List<MenuItem>();

            // Header text is 18 on iOS and 17 on other platforms.
            var textSize = CoreApp.GetService<IPlatformService>().GetPlatform() == Platform.Ios ? 18.0F : 17.0F;

            // Without a session, only the legal section below can be added.
            if (TicketingService.Session is not null)
            {
                await UpdateListWithPermissions(listToReplace);
                listToReplace.AddRange(new MenuItem[]
                {
                    new StyledHeaderMenuItem(){Title = GetResString(Text.APP_CONFIGURATION),TextSize = textSize},
                    ShowAppUpdateSwitch,
                    new StyledPlaceholderMenuItem(CoreApp),
                    new StyledHeaderMenuItem() {Title = GetResString(Text.TICKET_ACQUISITION), TextSize = textSize},
                    InvoicingSwitch,
                    new StyledPlaceholderMenuItem(CoreApp),
                    new StyledHeaderMenuItem { Title = GetResString(Text.FAVORITES), TextSize = textSize },
                    ShowRecentTicketGroupSwitch,
                    new StyledPlaceholderMenuItem(CoreApp),
                    new StyledHeaderMenuItem { Title = GetResString(Text.SECURITY), TextSize = textSize }
                });
                // A compatible device gets the Touch ID switch; otherwise Android shows an info
                // text and iOS adds nothing.
                if (await FingerprintService.CheckFingerprintCompatibility())
                {
                    listToReplace.Add(UseTouchIdSwitch);
                }
                else
                {
                    if (CoreApp.GetService<IPlatformService>().GetPlatform() == Platform.Android)
                        listToReplace.Add(new StyledTextMenuItem(null)
                        {
                            Text = GetResString(Text.SETTINGS_IOS_TOUCHID_NOT_AVAILABLE_INFO),
                            TextSize = 16F
                        });
                }
                
                listToReplace.Add(UsePinCodeSwitch);
                // Change PIN and Reset PIN are listed only while the PIN switch is on.
                if (UsePinCodeSwitch.State)
                {
                    listToReplace.AddRange(new[] {
                        ChangePinButton,
                        ResetPinButton
                    });
                }
				listToReplace.Add(new StyledPlaceholderMenuItem(CoreApp));
			}
            // Both conditions must hold, so a null tracker hides the legal section even when the
            // flag is on.
            if (_userTracker != null && _featureFlags.HasUserTracker)
            {
                listToReplace.AddRange(new MenuItem[]
                {
                    new StyledHeaderMenuItem { Title = GetResString(Text.LEGAL), TextSize = textSize},
                    _userTrackerSwitch,
                    new StyledPlaceholderMenuItem(CoreApp),
                });
            }
            // One ReplaceAll swaps the whole menu, and the property notice makes bindings on
            // MenuItems refresh.
            List.ReplaceAll(listToReplace);
            OnPropertyChanged(nameof(MenuItems));
        }

        protected override async Task OnNotifyPresentationCompletedAsync()
        {
	        // The base work finishes before the tracking switch loads its stored state.
	        await base.OnNotifyPresentationCompletedAsync();
	        await _userTrackerSwitch.LoadUserTrackerSwitchState();
        }
	}
}
