/*
 * Builds a screen the user cannot dismiss, stating that this app version is no longer supported.
 * The constructor adds, once, a header, an explanation text and an update button, separated by
 * 15-unit spacers. Text is 2 points larger on Android than on other platforms. Each tap of the
 * button asks IAppVersionUpdateHelper for the store URL and opens it through the app store helper.
 * A blank URL is only logged.
 */
using Plugin.LatestVersion;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.Menus;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.UITest.Shared;

namespace Ralranor.App.Common.ViewModels
{
    public class ForceAppUpdateViewModel : MenuViewModel, IForceAppUpdateViewModel
    {
        /// <summary>
        /// The button's command is assigned after the object initializer because AsyncCommand is
        /// constructed with the button itself.
        /// </summary>
        public StyledButtonMenuItem UpdateButton;

        public ForceAppUpdateViewModel(
            ICoreApp coreApp, 
            IAppStoreHelper appStoreHelper,
            IPlatformService platformService) : base(coreApp)
        {
            var header = new StyledHeaderMenuItem(null)
            {
                Title = GetResString(Text.NEW_APP_VERSION_AVAILABLE),
                Alignment = TextAlignment.Center,
                TextSize = platformService.GetPlatform() == Platform.Android ? 20f : 18f,
                IsBold = true
            };

            var text = new StyledTextMenuItem(null)
            {
                Text = GetResString(Text.THIS_APP_VERSION_NO_LONGER_SUPPORTED),
                TextSize = platformService.GetPlatform() == Platform.Android ? 16f : 14f
            };

            UpdateButton = new StyledButtonMenuItem(CoreApp)
            {
                TestAutomationId = (string)UITestAutomation.ForceAppUpdateView.UpdateButton,
                Title = GetResString(Text.UPDATE)
            };

            UpdateButton.ButtonCommand = new AsyncCommand(UpdateButton, async () =>
            {
                // The URL is resolved again on every tap rather than cached.
                var appStoreUrl = CoreApp.GetService<IAppVersionUpdateHelper>().GetAppStoreUrlFromCurrentApp();
                if (!string.IsNullOrWhiteSpace(appStoreUrl))
                {
                    await appStoreHelper.OpenAppStore(appStoreUrl);
                }
                else
                {
                    // No dialog is shown; the screen stays as it is and the user can tap again.
                    CoreApp.AppLog.Error("Url zum AppStore konnte nicht generiert werden");
                }
            });

            MenuItems.Add(header);
            MenuItems.Add(new StyledPlaceholderMenuItem(CoreApp, null)
            {
                Spacing = 15
            });
            MenuItems.Add(text);
            MenuItems.Add(new StyledPlaceholderMenuItem(CoreApp, null)
            {
                Spacing = 15
            });
            MenuItems.Add(UpdateButton);
        }

        /// <summary>
        /// The user cannot close this screen.
        /// </summary>
        public override bool IsUserDismissable => false;

        /// <summary>
        /// The image above the header; the common screen has none, a brand may set its own.
        /// </summary>
        public virtual IImage TopImage => null;
    }
}
