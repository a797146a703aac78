/*
 * Shows a prompt that sends the user to the system settings for one permission kind, with header
 * and detail texts picked by the PermissionOverlayType passed to the constructor. The constructor
 * stores Type first and resolves the service and permissions helpers. It then fills the texts and
 * builds a menu list of a don't-show-again switch, a spacer and a settings button. The button
 * closes the overlay only when settings could be opened. On dismissal, a switched-on state
 * deactivates this overlay type for the current user before the base dismissal runs.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Menus;
using Ralranor.App.UITest.Shared;
using Ralranor.App.UITest.Shared.Dordalio;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Dordalio.Utilities;
using Ralranor.App.Dordalio.Theme;
using Ralranor.App.Module.Ticketing;


namespace Ralranor.App.Dordalio.ViewModels.CiboViewModels.Overlays
{
    /// <summary>
    /// Overlay that sends the user to system settings for one permission kind given by Type.
    /// </summary>
    public class CiboSystemPermissionOverlay : BaseCiboOverlay
    {
        /// <summary>
        /// Used only by OpenSettings; its boolean result decides between closing the overlay and
        /// showing an error message.
        /// </summary>
        private readonly IServiceHelper _serviceHelper;
        /// <summary>
        /// Persists the per-user deactivation when the overlay is dismissed with the switch on.
        /// </summary>
        private readonly CiboSystemPermissionsHelper _permissionsHelper;

        /// <summary>
        /// Its State is read only at dismissal, so nothing is saved while the user flips it.
        /// </summary>
        private readonly StyledSwitchMenuItem _dontShowAgainSwitch = new StyledSwitchMenuItem();

        public CiboSystemPermissionOverlay(IAppContext app, PermissionOverlayType type) : base(app)
        {
            // Type must be set before SetOverlayText, which switches on it.
            Type = type;
            _serviceHelper = app.Resolve<IServiceHelper>();
            _permissionsHelper = App.Resolve<CiboSystemPermissionsHelper>();

            SetOverlayText();
            SetDatasource();
        }

        public PermissionOverlayType Type { get; }

        /// <summary>
        /// The "don't show again" choice is stored per permission type, so hiding one kind leaves
        /// the others active.
        /// </summary>
        protected override async Task<bool> OnNotifyDismissAsync()
        {
            // Only the final state counts, so turning the switch on and back off before closing
            // saves nothing.
            if (_dontShowAgainSwitch.State)
            {
                await _permissionsHelper.DeactivateCiboPermissionOverlayForCurrentUser(Type);
            }

            // The base result is returned as is, so the optional helper call adds a step but does
            // not change the returned value.
            return await base.OnNotifyDismissAsync();
        }

        private void SetOverlayText()
        {
            // Any type not listed leaves the header and detail text unset.
            switch (Type)
            {
                case PermissionOverlayType.Location:
                    HeaderText = App.GetResString(DordalioText.CIBO_OVERLAY_LOCATION_HEADER);
                    DetailText = App.GetResString(DordalioText.CIBO_OVERLAY_LOCATION_DESCRIPTION);
                    break;
                case PermissionOverlayType.Notification:
                    HeaderText = App.GetResString(DordalioText.CIBO_OVERLAY_NOTIFICATION_HEADER);
                    DetailText = App.GetResString(DordalioText.CIBO_OVERLAY_NOTIFICATION_DESCRIPTION);
                    break;
                case PermissionOverlayType.Bluetooth:
                    HeaderText = App.GetResString(DordalioText.CIBO_OVERLAY_BLUETOOTH_HEADER);
                    DetailText = App.GetResString(DordalioText.CIBO_OVERLAY_BLUETOOTH_DESCRIPTION);
                    break;
            }
        }

        /// <summary>
        /// Rows are added in this order: the switch, a spacer with Spacing 12, then the settings
        /// button.
        /// </summary>
        private void SetDatasource()
        {
            // Reuses the enquiry overlay's automation id and title for the switch.
            _dontShowAgainSwitch.TestAutomationId = UITestAutomationDordalio.CiboOverlays.EnquiryDontUseAgainSwitch;
            _dontShowAgainSwitch.Title = App.GetResString(DordalioText.CIBO_OVERLAY_ENQUIRY_DONT_SHOW_AGAIN);
            _dontShowAgainSwitch.Colors = new SwitchColorsModel
            {
                HeaderTextColor = DordalioColor.CiboOverlayDontShowAgainSwitchHeader,
                DetailTextColor = DordalioColor.CiboOverlayDontShowAgainSwitchDetail,
                DividerColor = DordalioColor.CiboOverlayDontShowAgainSwitchDivider,
                SwitchTintOnColor = DordalioColor.CiboOverlayDontShowAgainSwitchTintOn,
                SwitchTintColor = DordalioColor.CiboOverlayDontShowAgainSwitchTint,
                SwitchBackgroundColor = DordalioColor.CiboOverlayDontShowAgainSwitchBackground
            };

            // Uses the primary colors and runs OpenSettings through an AsyncCommand.
            var button = new StyledButtonMenuItem(CoreApp, PrimaryButtonColors)
            {
                TestAutomationId = UITestAutomationDordalio.CiboOverlays.LinkToSettingsDialog,
                Title = App.GetResString(DordalioText.CIBO_OVERLAY_OPEN_SETTINGS_BUTTON),
                ButtonCommand = new AsyncCommand(OpenSettings)
            };

            DatasourceList.AddRange(new List<MenuItem>
            {
                _dontShowAgainSwitch,

                new StyledPlaceholderMenuItem(CoreApp) {Spacing = 12},

                button
            });
        }

        /// <summary>
        /// Closes only when the settings page opened. If OpenSettings returns false, an error
        /// message is shown and the overlay stays open.
        /// </summary>
        private async Task OpenSettings()
        {
            // OpenSettings returns synchronously. For example, a false result skips the close and
            // falls through to the error message below.
            if (_serviceHelper.OpenSettings())
            {
                await CloseCommand?.Execute();
            }
            else
            {
                // The overlay stays open after this message, so the user can press the settings
                // button again.
                await App.Presenter.ShowMessageAsync(
                    App.GetResString(Text.DIALOG_UNKNOWN_ERROR),
                    App.GetResString(Text.ERROR),
                    UITestAutomation.UNKNOWN_ERROR,
                    App.GetResString(Text.OK));
            }
        }
    }
}
