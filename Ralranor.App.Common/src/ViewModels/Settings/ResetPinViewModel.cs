/*
 * Builds the reset-PIN screen from a description text, a spacer, and the password field and reset
 * button inherited from the base class. The header, which is also the button title, inserts a
 * biometric term chosen by platform: the fingerprint text on Android and the Touch ID text on
 * other platforms.
 */
namespace Ralranor.App.Common.ViewModels.Settings
{
    using Ralranor.App.Module.Ticketing;

    using System.Runtime.CompilerServices;

    using Ralranor.App.Common;
    using Ralranor.App.Common.MenuItems;
    using Ralranor.App.Core.Architecture;
    using Ralranor.App.Core.Architecture.Commands;
    using Ralranor.App.Core.Collections;
    using Ralranor.App.Core.Contracts;
    using Ralranor.App.Core.Menus;
    using Ralranor.App.Core.Utilities;
    using Ralranor.Api.Core.Extensions;
    using Ralranor.App.Core.Storage.DataSources;

    public class ResetPinViewModel : BaseResetPinViewModel, IResetPinViewModel
    {
        public ResetPinViewModel(ICoreApp coreApp, IPlatformService platformService) : base(coreApp)
        {
            var isAndroid = platformService.GetPlatform() == Platform.Android;
            var fingerprint = isAndroid ? GetResString(Text.FINGERPRINT) : GetResString(Text.TOUCHID_SHORT);
            // The header resource is used as a format string, and its placeholder receives the
            // platform-specific term.
            var header = string.Format(GetResString(Text.RESET_PIN_HEADER), new object[] { fingerprint });

            Header = header;
            ResetButton.Title = header;

            var menuItems = new ObservableList<MenuItem>
            {
                new StyledTextMenuItem(null) {         
                    // The text size is 18 on Android and 16 on other platforms, the same sizes the
                    // license screen uses.
                    Text = GetResString(Text.RESET_PIN_DESCRIPTION),
                    TextSize = platformService.GetPlatform() == Platform.Android ? 18f : 16f
                },
                new StyledPlaceholderMenuItem(CoreApp, null),
                PasswordTextItem,
                ResetButton
            };

            MenuItems = new InMemoryDataSource<MenuItem>(menuItems);
        }

    }
}
