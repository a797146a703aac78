/*
 * Asks the ticketing backend whether this client version is obsolete. If it is, a message with
 * update and cancel buttons is shown, and choosing update opens the app store for the current
 * platform. The ticketing, platform and app-store services are resolved from the core app at call
 * time, not held as fields.
 */
using System.Threading.Tasks;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Core.Extensions;
using Ralranor.App.UITest.Shared;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Common.Utilities
{
    public class CommonVersionHelper : IVersionHelper
    {
        private readonly IPresenter _presenter;
        private readonly IResourcesCacheService _resourcesCacheService;
        private readonly ICoreApp _coreApp;

        public CommonVersionHelper(
                ICoreApp coreApp,
                IPresenter presenter,
                IResourcesCacheService resourcesCacheService)
        {
            _coreApp = coreApp;
            _presenter = presenter;
            _resourcesCacheService = resourcesCacheService;
        }

        /// <summary>
        /// Continues only when the backend call succeeded, returned content and flagged the client
        /// as obsolete. Any other outcome, including a failed call, returns without telling the
        /// user.
        /// </summary>
        public async Task CheckSupportedVersion()
        {
            var ticketingService = _coreApp.GetService<ITicketingServiceApp>();
            var backendStatus = await ticketingService.GetBackendSatus();
            if (backendStatus.Success && backendStatus.Content is { } && backendStatus.Content.ClientIsObsolete)
            {
                await HandleObsolete();
            }
        }

        private async Task HandleObsolete()
        {
            var message = _resourcesCacheService.GetResString(Text.OLD_APP_VERSION);
            var header = _resourcesCacheService.GetResString(Text.OLD_APP_VERSION_HEADER);
            var buttonStrings = new[]
                                {
                                    _resourcesCacheService.GetResString(Text.APP_UPDATE),
                                    _resourcesCacheService.GetResString(Text.CANCEL)
                                };
            // The result is compared with 0, the index of the update button in buttonStrings.
            // Cancel or any other result does nothing.
            var result = await _presenter.ShowMessageAsync(message, header, UITestAutomation.OLD_APP_VERSION, buttonStrings);

            if (result == 0)
            {
                var platformService = _coreApp.GetService<IPlatformService>();

                var appStoreHelper = _coreApp.GetService<IAppStoreHelper>();

                // The Android link is the default. It is replaced only when the platform is iOS.
                var appStoreLink = _resourcesCacheService.GetResString(Text.ANDROID_APP_STORE_LINK);

                if (platformService.GetPlatform() == Platform.iOS)
                {
                    var appleId = _resourcesCacheService.GetResString(Text.IOS_APPLE_ID);
                    if (appleId != null && !string.IsNullOrWhiteSpace(appleId))
                    {
                        // The format string's placeholder receives the Apple ID.
                        appStoreLink = string.Format(_resourcesCacheService.GetResString(Text.IOS_APP_STORE_LINK_FORMAT), appleId);
                    }
                    else
                    {
                        // With no Apple ID, an error is logged and OpenAppStore is still called,
                        // with an empty link.
                        appStoreLink = "";
                        _coreApp.AppLog.Error("iOS: AppleId nicht hinterlegt (wird benötigt für Verlinkung zum Appstore)");
                    }
                }

                await appStoreHelper.OpenAppStore(appStoreLink);
            }
        }
    }
}
