/*
 * Builds a consent screen as a vertical list of menu items: a header, four explanatory text
 * blocks, a more-info button, an accept button, a privacy-policy link and a decline button,
 * separated by spacer items. Setup builds the buttons, fills the shared item list, exposes it as
 * MenuItems and stores an optional completion callback. Accept and decline both run
 * SetTrackingUsageState, which first saves the choice. It then switches the live tracker when one
 * exists and the feature flag allows it. Last, it either passes the choice to the callback or
 * dismisses the dialog itself. Font sizes are picked per platform, with Android getting the larger
 * body text.
 */
using System;
using System.Threading.Tasks;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.UserTracker;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.UserTracking;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.UITest.Shared.Norravia;

using TicketingText = Ralranor.App.Module.Ticketing.Text;

namespace Ralranor.App.Norravia.ViewModels
{
    public class NorraviaTrackingConsentViewModel : MenuViewModel, INorraviaTrackingConsentViewModel
    {
        /// <summary>
        /// Queried once for each styled item during list building to pick the Android or
        /// non-Android font size.
        /// </summary>
        private readonly IPlatformService _platformService;
        private readonly UserTrackerDataBaseHelper _userTrackerDatabaseHelper;
        private readonly IUserTracker _userTracker;
        private readonly IFeatureFlags _featureFlags;
        /// <summary>
        /// Backing store for MenuItems; CreateDatasource fills it and Setup then wraps it in an
        /// in-memory data source.
        /// </summary>
        private readonly ObservableList<MenuItem> _menuItemList = new ObservableList<MenuItem>();
        private readonly ITicketingService _ticketingService;

        /// <summary>
        /// Optional; when set, it replaces the default dismissal after a choice and receives true
        /// for accept and false for decline.
        /// </summary>
        private Func<bool, Task> _onConsentVmFinished;

        /// <summary>
        /// These three public fields are assigned in CreateDatasource, so they stay null until
        /// Setup has run.
        /// </summary>
        public StyledButtonMenuItem MoreInfoButton;
        public StyledButtonMenuItem AcceptButton;
        public StyledButtonMenuItem DeclineButton;

        public NorraviaTrackingConsentViewModel(ICoreApp coreApp,
            IPlatformService platformService,
            UserTrackerDataBaseHelper userTrackerDataBaseHelper,
            IUserTracker userTracker,
            IFeatureFlags featureFlags,
            ITicketingServiceApp ticketingService)
            : base(coreApp)
        {
            _platformService = platformService;
            _userTrackerDatabaseHelper = userTrackerDataBaseHelper;
            _userTracker = userTracker;
            _featureFlags = featureFlags;
            _ticketingService = ticketingService;
        }

        /// <summary>
        /// Reports the dialog as not dismissable by the user, so in this class it closes through a
        /// choice handled in SetTrackingUsageState.
        /// </summary>
        public override bool IsUserDismissable => false;

        /// <summary>
        /// Must run before the item list is read. Calling it again appends a second full set of
        /// items to the same list and replaces the three button fields.
        /// </summary>
        public void Setup(Func<bool, Task> onConsentVmFinished = null)
        {
            CreateDatasource();
            MenuItems = new InMemoryDataSource<MenuItem>(_menuItemList);
            _onConsentVmFinished = onConsentVmFinished;
        }

        protected override async Task OnNotifyPresentationCompletedAsync()
        {
            await base.OnNotifyPresentationCompletedAsync().ConfigureAwait(true);
        }

        private void CreateDatasource()
        {
            // The more-info button uses SECOND_ACTION colors, while accept and decline use the
            // constructor's default colors.
            MoreInfoButton = new StyledButtonMenuItem(CoreApp, ButtonColorsModel.SECOND_ACTION)
            {
                TestAutomationId = UITestAutomationNorravia.TrackingConsentView.MoreInfosTestAutomationId,
                Title = GetResString(TicketingText.MORE_INFORMATION),
                ShowDivider = false,
                ButtonCommand = new AsyncCommand(
                    async () =>
                    {
                        // ITermsHelper is resolved from CoreApp at click time rather than
                        // injected.
                        await CoreApp.GetService<ITermsHelper>().OpenTrackingInfoCommand().ConfigureAwait(true);
                    }
                    )
            };

            AcceptButton = new StyledButtonMenuItem(CoreApp)
            {
                TestAutomationId = UITestAutomationNorravia.TrackingConsentView.AcceptTestAutomationId,
                Title = GetResString(TicketingText.ACCEPT_TRACKING),
                ShowDivider = false,
                ButtonCommand = new AsyncCommand(
                    async () =>
                    {
                        await SetTrackingUsageState(true).ConfigureAwait(true);
                    }
                    )
            };

            DeclineButton = new StyledButtonMenuItem(CoreApp)
            {
                TestAutomationId = UITestAutomationNorravia.TrackingConsentView.DenyTestAutomationId,
                Title = GetResString(TicketingText.DECLINE),
                ShowDivider = false,
                ButtonCommand = new AsyncCommand(
                    async () =>
                    {
                        await SetTrackingUsageState(false).ConfigureAwait(true);
                    }
                    )
            };

            // The order of this array is the order of the items in the data source.
            _menuItemList.AddRange(new MenuItem[]
            {
                new StyledPlaceholderMenuItem(CoreApp),
                new StyledHeaderMenuItem
                {
                    Title = GetResString(NorraviaText.TRACKING_CONSENT_VIEW_HEADER),
                    TextSize = _platformService.GetPlatform() == Platform.Android ? 22f : 24f,
                    IsBold = true
                },
                new StyledPlaceholderMenuItem(CoreApp)
                {
                    Spacing = 5f
                },
                new StyledTextMenuItem()
                {
                    Text = GetResString(NorraviaText.TRACKING_CONSENT_VIEW_TEXT_PART1),
                    TextSize = _platformService.GetPlatform() == Platform.Android ? 18f : 16f
                },
                new StyledTextMenuItem()
                {
                    Text = GetResString(NorraviaText.TRACKING_CONSENT_VIEW_TEXT_PART2),
                    TextSize = _platformService.GetPlatform() == Platform.Android ? 18f : 16f
                },
                new StyledTextMenuItem()
                {
                    Text = GetResString(NorraviaText.TRACKING_CONSENT_VIEW_TEXT_PART3),
                    TextSize = _platformService.GetPlatform() == Platform.Android ? 18f : 16f
                },
                new StyledTextMenuItem()
                {
                    Text = GetResString(NorraviaText.TRACKING_CONSENT_VIEW_TEXT_PART4),
                    TextSize = _platformService.GetPlatform() == Platform.Android ? 18f : 16f
                },
                new StyledPlaceholderMenuItem(CoreApp)
                {
                    Spacing = 5f
                },
                MoreInfoButton,
                AcceptButton,
                new StyledPlaceholderMenuItem(CoreApp)
                {
                    Spacing = 5f
                },
                new StyledTextMenuItem()
                {
                    Text = GetResString(TicketingText.TOOK_NOTE_OF_PRIVACY_POLICY),
                    Title = GetResString(TicketingText.TOOK_NOTE_OF_PRIVACY_POLICY),
                    TextSize = _platformService.GetPlatform() == Platform.Android ? 14f : 12f,
                    HasHtmlContent = true,
                    ClickCommand = new AsyncCommand(
                        async () =>
                        {
                            await CoreApp.GetService<ITermsHelper>().OpenDataProtectionCommand().ConfigureAwait(true);
                        }
                    )
                },
                new StyledPlaceholderMenuItem(CoreApp)
                {
                    Spacing = 15f
                },
                new StyledHeaderMenuItem
                {
                    Title = GetResString(NorraviaText.TRACKING_CONSENT_VIEW_NODATA_TEXT),
                    TextSize = _platformService.GetPlatform() == Platform.Android ? 20f : 18f,
                    IsBold = true
                },
                new StyledPlaceholderMenuItem(CoreApp)
                {
                    Spacing = 5f
                },
                DeclineButton,
                new StyledPlaceholderMenuItem(CoreApp),
            });
        }

        /// <summary>
        /// Both the accept and decline buttons end here, with true and false respectively.
        /// </summary>
        private async Task SetTrackingUsageState(bool newState)
        {
            // Saved in every case and before any tracker change, so the stored choice exists even
            // when no tracker is present or the flag is off.
            await _userTrackerDatabaseHelper.SaveUserTrackerState(newState).ConfigureAwait(true);

            // With a null tracker or HasUserTracker false, only the saved state changes.
            if (_userTracker != null && _featureFlags.HasUserTracker)
            {
                await _userTracker.SetIsEnabled(newState).ConfigureAwait(true);
            }

            // When a callback is given, this method does not dismiss the dialog, so closing it is
            // left to the callback; without one, the view model dismisses itself.
            if (_onConsentVmFinished != null)
            {
                await _onConsentVmFinished(newState).ConfigureAwait(true);
            }
            else
            {
                await Presenter.DismissDialogAsync(this).ConfigureAwait(true);
            }
        }
    }
}
