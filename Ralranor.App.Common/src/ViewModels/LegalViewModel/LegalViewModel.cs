/*
 * Shows one legal document (terms of service, privacy policy or another) as raw byte content, with
 * optional extra menu items underneath. Setup picks the document and the allowed extras, and the
 * LegalDocument setter derives the title and test id from that choice. When presentation
 * completes, the tracker switch state is loaded and Initialize runs without being awaited.
 * Initialize reads cached content, falls back to bundled resource content if that read fails,
 * appends extras, then asks the ticketing service to download fresh content and rereads the cache.
 * The self-disclosure command checks connectivity, requests a right-of-access link and opens it in
 * the browser, or shows an error or no-internet dialog.
 */
using System;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.Api.Core.Extensions;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.UserTracking;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Status;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.WebApi;
using Ralranor.App.UITest.Shared;
using Xamarin.Essentials;
using LanguageId = Ralranor.Api.Core.BaseTypes.LanguageId;

namespace Ralranor.App.Common.ViewModels.LegalViewModel
{
    public class LegalViewModel : MenuViewModel, ILegalViewModel
    {
        private readonly ITicketingService _ticketingService;
        private readonly IPlatformResourceService _resourcesService;
        private readonly LanguageId _currentLang;
        private readonly IUserTracker _userTracker;
        private readonly IFeatureFlags _featureFlags;
        protected readonly IVasWebApi WebApi;
        /// <summary>
        /// Nullable flags value read by LoadAdditionalData; null means no extras, because each
        /// HasFlag check falls back to false.
        /// </summary>
        public LegalAdditionalItems? LegalAdditionalItem { get; protected set; } = LegalAdditionalItems.SelfDisclosureButton;

        /// <summary>
        /// Starts empty and backs MenuItems; items reach it only through AddAdditionalItem, in the
        /// order they are added.
        /// </summary>
        private readonly ObservableList<MenuItem> _observableList = new ObservableList<MenuItem>
        {
        };

        /// <summary>
        /// The language is read once here, so every content request of this instance uses the
        /// language current at construction.
        /// </summary>
        public LegalViewModel(
            ICoreApp coreApp,
            ITicketingServiceApp ticketingServiceApp,
            IPlatformResourceService platformResourceService,
            ISystemInfoHelper systemInfoHelper,
            IFeatureFlags featureFlags,
            IConnectivityChecker connectivityChecker,
            IVasWebApi vasWebApi,
            IUserTracker userTracker = null)
            : base(coreApp)
        {
            _ticketingService = ticketingServiceApp;
            _resourcesService = platformResourceService;
            _currentLang = systemInfoHelper.GetLanguage();
            _userTracker = userTracker;
            _featureFlags = featureFlags;
            WebApi = vasWebApi;

            // The lambda is synchronous, so the dismiss task is started but not awaited.
            CloseCommand = new ActionCommand(() =>
            {
                Presenter.DismissDialogAsync(this);

            });
            // The progress view is bound to cmd and attached before the connectivity check; both
            // branches detach it before any browser or dialog is shown. cmd.Successfull is set
            // only on the connected path.
            SelfDisclosureCommand = new AsyncCommand(async (cmd, param) =>
            {
                var cpvm = CoreApp.GetService<ICommandProgressViewModel>();
                cpvm.Command = cmd;
                cpvm.Status = GetResString(Text.GENERATING_PERSONAL_DATA);
                await cpvm.Attach();
                var connError = await connectivityChecker.CheckConnectionAsync();
                if (connError == ConnectivityError.Success)
                {

                    var result = await WebApi.RightOfAccess();
                    cmd.Successfull = result.Success;
                    await cpvm.Detach();
                    // Short-circuiting means result.Content is read only after Success is true; a
                    // blank URL also leads to the error dialog.
                    if (result.Success && !String.IsNullOrWhiteSpace(result.Content.Url))
                    {
                        await Browser.OpenAsync(result.Content.Url);
                    }
                    else
                    {
                        // The dialog receives this list instance in Setup, so the OK button added
                        // after Setup still appears in it.
                        var menuItems = new ObservableList<MenuItem>();
                        var errorDialogVm = CoreApp.GetService<IErrorDialogViewModel>();
                        errorDialogVm.Setup("", GetResString(Text.GENERATING_PERSONAL_DATA_ERROR), UITestAutomation.GENERATING_PERSONAL_DATA_ERROR, menuItems);
                        var buttonItem = new StyledButtonMenuItem(CoreApp)
                        {
                            TestAutomationId = errorDialogVm.ErrorDialogAcceptButtonAutomationId,
                            Title = GetResString(Text.OK)
                        };
                        buttonItem.ButtonCommand = new AsyncCommand(buttonItem, async () =>
                        {
                            await Presenter.DismissDialogAsync(errorDialogVm);
                        }
                        );
                        menuItems.Add(buttonItem);
                        await Presenter.PresentDialogAsync(errorDialogVm);
                    }
                }
                else
                {
                    await cpvm.Detach();
                    var nointernet = GetResString(Text.NO_INTERNET_CONNECTION_ERROR);
                    var infoDialogVm = CoreApp.GetService<IInfoDialogViewModel>();
                    // The same no-internet text is used as both title and message.
                    infoDialogVm.Setup(nointernet, nointernet, UITestAutomation.NO_INTERNET_CONNECTION_ERROR);
                    await Presenter.PresentDialogAsync(infoDialogVm);
                }
            });
            UserTrackerSwitch = new UserTrackerSwitch(CoreApp);
            // Shares SelfDisclosureCommand; it is shown only once AddAdditionalItem puts it into
            // the list.
            SelfDisclosureButton = new StyledButtonMenuItem(CoreApp)
            {
                Title = GetResString(Text.SELF_DISCLOSURE),
                ButtonCommand = SelfDisclosureCommand
            };
            BackImage = CommonImageRessource.ICON_NAV_BACK;
            MenuItems = new InMemoryDataSource<MenuItem>(_observableList);
        }

        /// <summary>
        /// Call before presentation completes, since Initialize reads both values; passing null
        /// turns off all extras.
        /// </summary>
        public void Setup(
            LegalDocument legalDocument,
            LegalAdditionalItems? legalAdditionalItem = LegalAdditionalItems.SelfDisclosureButton)
        {
            LegalDocument = legalDocument;
            LegalAdditionalItem = legalAdditionalItem;
        }

        #region ILegalViewModel -> implementation

        #region Color and font definitions

        public IColor TextColor => CommonColor.LegalContent;

        public IColor BackgroundColor => CommonColor.LegalBackground;

        #endregion

        public ICommand CloseCommand { get; }

        public ICommand SelfDisclosureCommand { get; }

        public byte[] Data
        {
            get => Get<byte[]>(nameof(Data));
            set => Set(value, nameof(Data));
        }

        /// <summary>
        /// Timestamp of the content last taken from the cache; LoadCacheData compares against it to
        /// skip content with the same timestamp.
        /// </summary>
        public DateTimeOffset? LastModified { get; set; }

        #endregion

        #region private auxiliary properties

        public LegalDocument LegalDocument
        {
            get => _legalDocument;
            protected set
            {
                _legalDocument = value;
                switch (_legalDocument)
                {
                    case LegalDocument.TermsOfService:
                        Title = GetResString(Text.TERMS);
                        break;
                    case LegalDocument.PrivacyPolicy:
                        Title = GetResString(Text.PRIVACY_POLICY);
                        break;
                    default:
                        Title = GetResString(Text.LEGAL);
                        break;
                }
                // Every document other than TermsOfService, including the generic legal case, gets
                // the privacy-policy test id.
                TestAutomationId = (
                    _legalDocument == LegalDocument.TermsOfService
                    ? UITestAutomation.LegalView.ViewTermsOfServiceTestAutomationId
                    : UITestAutomation.LegalView.ViewPrivacyPolicyTestAutomationId
                );
            }
        }

        protected UserTrackerSwitch UserTrackerSwitch { get; }

        protected StyledButtonMenuItem SelfDisclosureButton { get; }

        #endregion

        #region protected overrides

        protected override void OnNotifyPresentation()
        {
            base.OnNotifyPresentation();
        }

        /// <summary>
        /// Writing this field directly bypasses the setter, so title and test id are not updated.
        /// </summary>
        public LegalDocument _legalDocument;

        /// <summary>
        /// Appends the matching item to the visible list; a value matching neither case adds
        /// nothing.
        /// </summary>
        public void AddAdditionalItem(LegalAdditionalItems legalAdditionalItems)
        {
            switch(legalAdditionalItems)
            {
                case LegalAdditionalItems.UserTrackerSwitch:
                    _observableList.Add(UserTrackerSwitch);
                    break;
                case LegalAdditionalItems.SelfDisclosureButton:
                    _observableList.Add(SelfDisclosureButton);
                    break;
            }
        }

        /// <summary>
        /// The tracker switch state is awaited first; Initialize is then started without waiting,
        /// so this method returns before any content is loaded.
        /// </summary>
        protected override async Task OnNotifyPresentationCompletedAsync()
        {
            await UserTrackerSwitch.LoadUserTrackerSwitchState();
            Initialize().DoNotWait(CoreApp.AppLog);
        }

        #endregion

        #region private methods

        /// <summary>
        /// Example first run with no cached file: LoadCacheData returns an error, bundled content
        /// is shown, extras are added, then LoadContent downloads the file and the reread cache
        /// replaces Data.
        /// </summary>
        private async Task Initialize()
        {
            var loadCacheDataError = await LoadCacheData();
            if (loadCacheDataError != ContentError.Success)
            {
                await LoadFallbackData();
            }
            LoadAdditionalData();
            await RefreshCacheData();
        }

        /// <summary>
        /// Languages other than German and English map to default(ContentLanguageId), the enum's
        /// zero value.
        /// </summary>
        private ContentLanguageId FromLanguage(LanguageId languageId)
        {
            switch (languageId)
            {
                case LanguageId.German:
                    return ContentLanguageId.German;
                case LanguageId.English:
                    return ContentLanguageId.English;
                default:
                    return default(ContentLanguageId);
            }
        }

        /// <summary>
        /// The Content* hooks let subclasses relocate content; by default each delegates to the
        /// matching LegalDocument extension method.
        /// </summary>
        protected virtual string ContentFolderName(LegalDocument legalDocument)
        {
            return legalDocument.ContentFolderName();
        }

        protected virtual string ContentSubPath(LegalDocument legalDocument)
        {
            return legalDocument.ContentSubPath();
        }

        protected virtual string ContentLocalSubPath(LegalDocument legalDocument)
        {
            return legalDocument.ContentLocalSubPath();
        }

        protected virtual string ContentFileName(LegalDocument legalDocument)
        {
            return legalDocument.ContentFileName();
        }

        protected virtual string ContentFileExtension(LegalDocument legalDocument)
        {
            return legalDocument.ContentFileExtension();
        }

        /// <summary>
        /// Returns Success only when the read succeeds and its timestamp differs from LastModified;
        /// otherwise returns the read's SpecificError. Example: LastModified null, cached timestamp
        /// T, so Data is set and LastModified becomes T; a later reread still stamped T leaves Data
        /// as is.
        /// </summary>
        protected virtual async Task<ContentError> LoadCacheData()
        {
            var loadedContent = await _ticketingService.GetContent(
                FromLanguage(_currentLang),
                ContentFileName(LegalDocument),
                ContentFileExtension(LegalDocument),
                ContentFolderName(LegalDocument),
                ContentLocalSubPath(LegalDocument));

            if (loadedContent.Success && (LastModified != loadedContent.Content.LastModified))
            {
                Data = loadedContent.Content.Data;
                LastModified = loadedContent.Content.LastModified;

                return ContentError.Success;
            }

            return loadedContent.SpecificError;
        }

        /// <summary>
        /// Extras are added only for PrivacyPolicy; the self-disclosure button further needs a
        /// logged-in customer e-mail, and any null along WebApi, Session, LoginData or Customer
        /// skips it.
        /// </summary>
        protected virtual void LoadAdditionalData()
        {
            switch (LegalDocument)
            {
            case LegalDocument.PrivacyPolicy:
                if (LegalAdditionalItem?.HasFlag(LegalAdditionalItems.UserTrackerSwitch)??false)
                {
                    AddAdditionalItem(LegalAdditionalItems.UserTrackerSwitch);
                }
                if (LegalAdditionalItem?.HasFlag(LegalAdditionalItems.SelfDisclosureButton)??false)
                {
                    if (WebApi?.Session?.LoginData?.Customer?.EMail != null)
                    AddAdditionalItem(LegalAdditionalItems.SelfDisclosureButton);
                }
                break;
            }
        }

        /// <summary>
        /// Synchronous read of bundled content wrapped in a completed task; unlike the cache calls
        /// it takes no language.
        /// </summary>
        protected virtual Task LoadFallbackData()
        {
            Data = _resourcesService.GetContent(
                ContentFileName(LegalDocument),
                ContentFileExtension(LegalDocument),
                ContentFolderName(LegalDocument),
                ContentLocalSubPath(LegalDocument));
            return Task.CompletedTask;
        }

        /// <summary>
        /// The download call additionally passes ContentSubPath. Every result other than
        /// CommonError.Success is reported as NoConnection; on success the cache is reread so Data
        /// and LastModified pick up the new file.
        /// </summary>
        protected virtual async Task<RefreshCacheError> RefreshCacheData()
        {
            var updateCacheError =
                await _ticketingService.LoadContent(
                    FromLanguage(_currentLang),
                    ContentFileName(LegalDocument),
                    ContentFileExtension(LegalDocument),
                    ContentFolderName(LegalDocument),
                    ContentLocalSubPath(LegalDocument),
                    ContentSubPath(LegalDocument));

            if (updateCacheError == CommonError.Success)
            {
                await LoadCacheData();
                return RefreshCacheError.Success;
            }

            return RefreshCacheError.NoConnection;
        }

        #endregion
    }
}
