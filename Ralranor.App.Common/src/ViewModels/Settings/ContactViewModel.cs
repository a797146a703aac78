/*
 * Presents a contact screen offering support by e-mail, chat and telephone, with each button's
 * visibility decided from feature flags and text resources. The e-mail button starts visible, the
 * call button is decided once in the constructor, and the chat button starts hidden and can only
 * be revealed after presentation completes, once the web API's flags have been fetched. The
 * commands open the support mail, the chat URL in an external browser, or the support number
 * through the service helper.
 */
using System;
using System.Threading.Tasks;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Services;
using Ralranor.App.Core.Utilities;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Module.Ticketing;
using System.Linq;

namespace Ralranor.App.Common.ViewModels.Settings
{
    public class ContactViewModel : ViewModel, IContactViewModel
    {
        readonly IFeatureFlags _featureFlags;
        readonly IWebApiFeatureFlagsHelper _webApiFeatureFlagsHelper;

        public IImage BackImage { get; set; } = CommonImageRessource.ICON_NAV_BACK;

        public ContactViewModel(ICoreApp coreApp,
                                IFeatureFlags featureFlags,
                                IWebApiFeatureFlagsHelper webApiFeatureFlagsHelper,
                                IServiceHelper serviceHelper,
                                IExternalBrowserService externalBrowserService) : base(coreApp)
        {
            Title = GetResString(Text.CONTACT_HEADER);

            _featureFlags = featureFlags;
            _webApiFeatureFlagsHelper = webApiFeatureFlagsHelper;

            EMailButtonVisibility = VisibilityState.Visible;
            ChatButtonVisibility = VisibilityState.Gone;
            IsEmailButtonEnabled = true;
            var supportTelephoneNumber = GetResString(Text.HELP_TELEPHONE_NUMBER_SUPPORT);
            // Shown only when the feature flag allows it and the resolved number is non-blank and
            // differs from the resource's own key, so a lookup that yields the key itself leaves
            // the button hidden.
            CallButtonVisibility = _featureFlags.HasCallSupportButton && !string.IsNullOrWhiteSpace(supportTelephoneNumber) && supportTelephoneNumber != Text.HELP_TELEPHONE_NUMBER_SUPPORT.Key
                ? VisibilityState.Visible
                : VisibilityState.Gone;

            BackCommand = new AsyncCommand(async () =>
            {
                await Presenter.DismissDialogAsync(this);
            });

            // Local flag shared by the e-mail command's closure to ignore presses while a previous
            // mail command is still running.
            bool isInProgress = false;

            EMailCommand = new AsyncCommand(async () =>
            {
                if (!isInProgress)
                {
                    isInProgress = true;
                    // The button is disabled for the same span, so the view reflects the guard.
                    IsEmailButtonEnabled = false;
                    await CoreApp.GetService<IGlobalCommands>().SupportMailCommand.Execute();
                    isInProgress = false;
                    IsEmailButtonEnabled = true;
                }
            });

            ChatCommand = new AsyncCommand(async () =>
            {
                // The URL is resolved again on each press, and a blank one makes the press do
                // nothing.
                var chatUrl = GetResString(Text.CHAT_URL);
                if (!string.IsNullOrWhiteSpace(chatUrl))
                {
                    await externalBrowserService.ShowBrowser(chatUrl);
                }
            });

            CallCommand = new AsyncCommand(async () =>
            {
                // Uses the number resolved at construction, the same one that decided the button's
                // visibility.
                serviceHelper.OpenTelephone(supportTelephoneNumber);
            });
        }

        public ICommand BackCommand { get; }
        
        public bool BackImageHidden { get; set; } = false;

        public ITextResource Description => Text.CONTACT_DESCRIPTION;

        public VisibilityState EMailButtonVisibility { get; protected set; }
        public VisibilityState ChatButtonVisibility { get; protected set; }
        public VisibilityState CallButtonVisibility { get; protected set; }
        public ICommand EMailCommand { get; protected set; }
        public ICommand ChatCommand { get; protected set; }
        public ICommand CallCommand { get; protected set; }

        public ITextResource EMailLabel => Text.EMAIL;
        public ITextResource ChatLabel => Text.CHAT;
        public ITextResource CallLabel => Text.CALL;

        public virtual ButtonColorsModel EMailButtonColors => ButtonColorsModel.DEFAULT;
        public virtual ButtonColorsModel ChatButtonColors => ButtonColorsModel.DEFAULT;
        public virtual ButtonColorsModel CallButtonColors => ButtonColorsModel.DEFAULT;

        /// <summary>
        /// Backed by the base class's Get and Set, unlike the visibility properties, which are
        /// plain auto-properties.
        /// </summary>
        public bool IsEmailButtonEnabled
        {
            get => Get<bool>();
            set => Set(value);
        }

        protected override async Task OnNotifyPresentationCompletedAsync()
        {
            await base.OnNotifyPresentationCompletedAsync();

            var webApiFeatureFlags = await _webApiFeatureFlagsHelper?.GetWebApiFeatureFlags();
            // Chat needs all three conditions: the web API's flag list contains "Chat", the local
            // HasChatTool flag is set, and the chat URL resource is non-blank.
            var hasChat = webApiFeatureFlags.Contains("Chat");
            var chatUrl = GetResString(Text.CHAT_URL);
            if (hasChat && _featureFlags.HasChatTool && !string.IsNullOrWhiteSpace(chatUrl))
            {
                ChatButtonVisibility = VisibilityState.Visible;
                // Raised explicitly because ChatButtonVisibility is an auto-property whose setter
                // does not notify by itself.
                OnPropertyChangedExplicit(nameof(ChatButtonVisibility));
            }
        }
    }
}
