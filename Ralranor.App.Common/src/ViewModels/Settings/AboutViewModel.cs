/*
 * Builds the About screen: three navigation items (terms, privacy policy, licenses) are created in
 * the constructor and placed in an observable list that backs MenuItems. A hidden developer menu
 * is unlocked by invoking TargetSystemSecretClick more than 21 times, which stores a flag in the
 * key-value database under a key read from configuration. InitTargetSystemSwitch reads that flag
 * and, only when it is true, appends developer items to the same list: backend system choice, log
 * level, pre-purchase rule override, time manipulation, subclass-supplied items and
 * resource-loading controls. Each presentation sets the version text and calls
 * InitTargetSystemSwitch again, and each developer item updates its own title after a choice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.Services;
using Ralranor.App.Common.Settings;
using Ralranor.App.Common.SpecialTickets;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.ViewModels.RelationalTicketShop;
using Ralranor.App.Common.Wallet;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Module.Sqlite.KeyValueEntries;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Status;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.UITest.Shared;

using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Common.ViewModels.Settings
{
    /// <summary>
    /// Abstract base for the About screen; subclasses can add developer items through
    /// OnInitTargetSystemSwitch, and they land between the time manipulation item and the resource
    /// toggle.
    /// </summary>
    public abstract class AboutViewModel : MenuViewModel, IAboutViewModel
    {
        
        /// <summary>
        /// Value stored in the key-value database to unlock the developer items; a missing entry
        /// (null) and Available false both count as locked.
        /// </summary>
        public class TargetSystemSwitchAvailableSetting : IKeyValueDatabaseEntry
        {
            public bool Available { get; set; }
        }

        /// <summary>
        /// Key of a ToggleLoadingResourcesFromServerModel entry; InitTargetSystemSwitch creates it
        /// with IsLoading true when absent, so the toggle command later finds an entry to flip.
        /// </summary>
        private const string toggleLoadingResourcesFromServerDbKey = "toggleLoadingResourcesFromServer";
        
        /// <summary>
        /// Key of a BoolDatabaseEntry set to true right before the "Load Resources from Server"
        /// button calls LoadResources.
        /// </summary>
        private const string forceLoadingResourcesFromServerDbKey = "forceLoadingResourcesFromServer";
        
        /// <summary>
        /// Key of a BoolDatabaseEntry set to true right before the app-cache button calls
        /// LoadInitialResourcesState.
        /// </summary>
        private const string loadingResourcesFromCacheDbKey = "loadingResourcesFromCache";

        private readonly ITicketingServiceApp _ticketingService;

        private readonly ITimeService _timeService;

        private readonly IKeyValueDatabase _keyValueDatabase;

        private readonly IPlatformService _platformService;

        private readonly ITimeAndDatePickerService _dateAndTimePicker;

        private readonly IConfiguration _configuration;

        /// <summary>
        /// Single list instance shared by the constructor, which fills the three navigation items,
        /// and InitTargetSystemSwitch, which appends the developer items after them.
        /// </summary>
        private readonly ObservableList<MenuItem> _menuItemsList;

        /// <summary>
        /// Counts TargetSystemSecretClick invocations for the lifetime of this instance; it is only
        /// ever incremented.
        /// </summary>
        private int _versionClickCount;
        
        protected AboutViewModel(
            ICoreApp coreApp,
            ITicketingServiceApp ticketingService,
            ITimeService timeService,
            IPlatformService platformService,
            ITimeAndDatePickerService dateAndTimePicker,
            ITermsHelper termsHelper,
            IKeyValueDatabase keyValueDatabase,
            IConfiguration configuration) :
            base(coreApp)
        {
            _ticketingService = ticketingService;
            _timeService = timeService;
            _platformService = platformService;
            _dateAndTimePicker = dateAndTimePicker;
            _keyValueDatabase = keyValueDatabase;
            _configuration = configuration;


            BackImage = CommonImageRessource.ICON_NAV_BACK;

            // Closes this view model's own dialog through the presenter.
            BackCommand = new AsyncCommand(async () =>
            {
                await Presenter.DismissDialogAsync(this);
            });

            Header = GetResString(Text.ABOUT);

            TermsButton = new StyledNavigationMenuItem
            {
                TestAutomationId = UITestAutomation.AboutView.TermsButton,
                Title = GetResString(Text.TERMS_FULL),
                NavImageResource = CommonImageRessource.ICON_ARROW_RIGHT,
                ShowDivider = true
            };

            PrivacyPolicyButton = new StyledNavigationMenuItem
            {
                TestAutomationId = UITestAutomation.AboutView.PrivacyPolicyButton,
                Title = GetResString(Text.PRIVACY_POLICY),
                NavImageResource = CommonImageRessource.ICON_ARROW_RIGHT,
                ShowDivider = true
            };

            LicensesButton = new StyledNavigationMenuItem
            {
                TestAutomationId = UITestAutomation.AboutView.LicensesButton,
                Title = GetResString(Text.OPEN_SOURCE_LICENSES_HEADER),
                NavImageResource = CommonImageRessource.ICON_ARROW_RIGHT,
                ShowDivider = true
            };

            // Each command is built with its button as first argument, so the buttons must exist
            // first; the commands are then handed back to the buttons below.
            TermsAndConditionsCommand = new AsyncCommand(TermsButton, async () => await termsHelper.OpenTermsCommand());

            PrivacyPolicyCommand = new AsyncCommand(PrivacyPolicyButton, async () => await termsHelper.OpenDataProtectionCommand());

            LicensesCommand = new AsyncCommand(LicensesButton, async () =>
            {
                // A fresh licenses view model is resolved from CoreApp on every tap and shown as a
                // dialog on top of this one.
                var openSourceLicensesViewModel = CoreApp.GetService<IOpenSourceLicensesViewModel>();
                await Presenter.PresentDialogAsync(openSourceLicensesViewModel);
            });

            TermsButton.ButtonCommand = TermsAndConditionsCommand;
            PrivacyPolicyButton.ButtonCommand = PrivacyPolicyCommand;
            LicensesButton.ButtonCommand = LicensesCommand;

            // AboutView Buttons
            _menuItemsList = new ObservableList<MenuItem> {TermsButton, PrivacyPolicyButton, LicensesButton};
            // MenuItems wraps the same _menuItemsList, so the later AddRange in
            // InitTargetSystemSwitch extends what this data source exposes.
            MenuItems = new InMemoryDataSource<MenuItem>(_menuItemsList);


            // Example: invocations 1 to 21 only count; on the 22nd the count is 22, which passes
            // the check, and every later invocation reads the flag again but writes and
            // initialises only while it is not yet true.
            TargetSystemSecretClick = new AsyncCommand(async () =>
            {
                _versionClickCount++;
                if (_versionClickCount > 21)
                {
                    // The database key itself comes from configuration; InitTargetSystemSwitch
                    // does the same lookup, so both read and write the same entry.
                    var targetSystemAvailable = _configuration.GetValue<string>(CommonConfigValues.TargetSystemSwitchAvailable);
                    var targetSystemAvailableSetting = await _keyValueDatabase.GetValueAsync<TargetSystemSwitchAvailableSetting>(targetSystemAvailable);
                    if (targetSystemAvailableSetting?.Available != true)
                    {
                        targetSystemAvailableSetting = new TargetSystemSwitchAvailableSetting { Available = true };
                        await _keyValueDatabase.SetValueAsync(targetSystemAvailable, targetSystemAvailableSetting);
                        // Must run after the write, because InitTargetSystemSwitch rereads the
                        // flag and returns early unless it is true.
                        await InitTargetSystemSwitch();
                    }
                }
            });
        }

        /// <summary>
        /// Automation id for the control that triggers TargetSystemSecretClick.
        /// </summary>
        public string TargetSystemSecretClickTestAutomationId => UITestAutomation.AboutView.TargetSystemSecretClick;

        /// <summary>
        /// Backed by the base class's Get/Set store keyed by property name, like Version.
        /// </summary>
        public string LastUpdate
        {
            get => Get<string>(nameof(LastUpdate));
            set => Set(value, nameof(LastUpdate));
        }

        public ButtonItem PrivacyPolicyButton { get; }

        public ButtonItem LicensesButton { get; }

        public ButtonItem TermsButton { get; }

        private ICommand PrivacyPolicyCommand { get; }

        private ICommand TermsAndConditionsCommand { get; }

        private ICommand LicensesCommand { get; }

        public ICommand TargetSystemSecretClick { get; }

        public string Version
        {
            get => Get<string>(nameof(Version));
            set => Set(value, nameof(Version));
        }

        /// <summary>
        /// Hook for subclasses; the base contributes no items, and the returned list is appended in
        /// the middle of the developer items.
        /// </summary>
        protected virtual Task<List<MenuItem>> OnInitTargetSystemSwitch()
        {
            return Task.FromResult(new List<MenuItem>());
        }

        /// <summary>
        /// Returns without changes unless the configured flag is stored as true; otherwise builds
        /// all developer items, then appends them to _menuItemsList in one AddRange at the end.
        /// </summary>
        private async Task InitTargetSystemSwitch()
        {
            var menuItemsToAdd = new List<MenuItem>();
            var targetSystemAvailable = _configuration.GetValue<string>(CommonConfigValues.TargetSystemSwitchAvailable);
            // Same configured key and type as in TargetSystemSecretClick; null or false stops
            // here.
            var targetSystemAvailableSetting = await _keyValueDatabase.GetValueAsync<TargetSystemSwitchAvailableSetting>(targetSystemAvailable);
            if (targetSystemAvailableSetting?.Available != true)
            {
                return;
            }

            var targetSystemButton = new StyledActionMenuItem
            {
                TestAutomationId = UITestAutomation.AboutView.TargetSystemTestAutomationId,
                ShowDivider = true,
                Title = "Change environment mode",
                TitleImageResource = CommonImageRessource.ICON_SETTINGS_SETTINGS
            };

            // TargetSystem: the names the menu offers (other names share their values, so ToString
            // may give another)
            var targetSystems = new List<string>
            {
                nameof(BackgroundSystemType.Abdv),
                nameof(BackgroundSystemType.Mockups),
                nameof(BackgroundSystemType.SpexCar)
            };
            // Each tap resolves a new list-selection dialog from CoreApp, fills it with the
            // offered names and gives it its own selection command.
            targetSystemButton.ButtonCommand = new AsyncCommand(async () =>
            {
                var listSelectionVm = CoreApp.GetService<IListSelectionDialogViewModel>();
                listSelectionVm.Items = new InMemoryDataSource<string>(targetSystems);

                listSelectionVm.TestAutomationId = UITestAutomation.SelectTargetSystemView.View;
                listSelectionVm.Title = "Zielsystem";

                listSelectionVm.SelectItemCommand = new AsyncCommand(listSelectionVm, async (sender, param) =>
                {
                    // Only a first parameter that is a non-null string is handled; anything else
                    // leaves the dialog open and does nothing.
                    if ((param?.FirstOrDefault() as string) is
                        { } selection)
                    {
                        // When the name parses, the button title changes to the chosen name and
                        // the dialog closes before the services are reset.
                        if (Enum.TryParse(selection, out BackgroundSystemType x))
                        {
                            targetSystemButton.Title = $"Zielsystem - {selection}";
                            CoreApp.AppLog.Error($"Zielsystem wurde angepasst: {x}");

                            await Presenter.DismissDialogAsync(listSelectionVm);
                        }

                        // These services are resolved at the moment of selection, not held in
                        // fields.
                        var bundleTicketService = CoreApp.GetService<IBundleTicketService>();
                        var recentTicketService = CoreApp.GetService<IRecentTicketService>();
                        var walletService = CoreApp.GetService<IWalletService>();

                        // Order: the backend is switched first, then bundle and recent tickets are
                        // cleared, resources reloaded, products requested and the wallet cleared;
                        // each awaited step finishes before the next starts.
                        await _ticketingService.SelectBackgroundSystem(x);
                        await bundleTicketService.ClearBundleTicketsAsync();
                        await recentTicketService.ClearRecentTicketsAsync();
                        await ResourcesCacheService.LoadResources();
                        // The product load is started without awaiting, and the ?. skips it when
                        // no ICommonProductService is resolved.
                        CoreApp.GetService<ICommonProductService>()?.LoadFilteredProductsFromWebApi();
                        await walletService.ClearWalletAsync();
                    }
                });

                await Presenter.PresentDialogAsync(listSelectionVm);
            });
            // Initial title: the first offered name whose parsed value equals the current
            // BackgroundSystemType; when none matches, ToString of the current value is shown
            // instead. The prefix here differs from the one set after a selection.
            targetSystemButton.Title = $"TargetSystem - {targetSystems.FirstOrDefault(name => Enum.Parse<BackgroundSystemType>(name) == _ticketingService.BackgroundSystemType) ?? _ticketingService.BackgroundSystemType.ToString()}";

            // LogLevel
            var logLevelButton = new StyledActionMenuItem
            {
                TestAutomationId = UITestAutomation.AboutView.ChangeLogLevel,
                ShowDivider = true,
                Title = "Change Logging Level",
                TitleImageResource = CommonImageRessource.ICON_SETTINGS_SETTINGS
            };
            
            // The names the menu offers (other names share their values, so ToString may give another)
            var levelList = new List<string>
            {
                nameof(LogLevel.All),
                nameof(LogLevel.Debug),
                nameof(LogLevel.Error),
                nameof(LogLevel.Info),
                nameof(LogLevel.Off),
                nameof(LogLevel.Warn)
            };
            // Same dialog pattern as the target system item: a new list-selection view model per
            // tap, filled with levelList.
            logLevelButton.ButtonCommand = new AsyncCommand(async () =>
            {
                var listSelectionVm = CoreApp.GetService<IListSelectionDialogViewModel>();
                listSelectionVm.Items = new InMemoryDataSource<string>(levelList);

                listSelectionVm.TestAutomationId = UITestAutomation.SelectLoggingLevel.View;
                listSelectionVm.Title = "Logging Level";

                listSelectionVm.SelectItemCommand = new AsyncCommand(listSelectionVm, async (sender, param) =>
                {
                    // Both the string cast and the enum parse must succeed; otherwise nothing is
                    // stored and the dialog stays open.
                    if ((param?.FirstOrDefault() as string) is
                        { } selection && Enum.TryParse(selection, out LogLevel level))
                    {
                        logLevelButton.Title = $"Logging Level - {selection}";
                        CoreApp.AppLog.Error($"LoggingLevel wurde angepasst: {level}");

                        // After closing the dialog, the choice is persisted under the "LogLevel"
                        // key as a LoglevelSetting and then applied to AppLog.Level for the
                        // running app.
                        await Presenter.DismissDialogAsync(listSelectionVm);

                        await _keyValueDatabase.SetValueAsync("LogLevel",
                            new LoglevelSetting { LogLevel = level });

                        CoreApp.AppLog.Level = level;
                    }
                });

                await Presenter.PresentDialogAsync(listSelectionVm);
            });
            // Shows the current AppLog.Level by its first matching offered name, falling back to
            // ToString for a value no offered name parses to.
            logLevelButton.Title = $"LogLevel - {levelList.FirstOrDefault(name => Enum.Parse<LogLevel>(name) == CoreApp.AppLog.Level) ?? CoreApp.AppLog.Level.ToString()}";

            // PrePurchaseRules
            var prePurchaseRulesButton = new StyledActionMenuItem
            {
                TestAutomationId = UITestAutomation.AboutView.IgnorePrePurchaseRulesButton,
                ShowDivider = true,
                TitleImageResource = CommonImageRessource.ICON_SETTINGS_SETTINGS
            };
            
            // The yes/no options are built on every tap through GetResString, so they follow the
            // current resource texts.
            prePurchaseRulesButton.ButtonCommand = new AsyncCommand(async () =>
            {
                // Index 0 is NO and 1 is YES; the selection is matched by text, not by position.
                var prePurchaseRules = new List<string>
                {
                    GetResString(Text.NO), GetResString(Text.YES)
                };

                var listSelectionVm = CoreApp.GetService<IListSelectionDialogViewModel>();
                listSelectionVm.Items = new InMemoryDataSource<string>(prePurchaseRules);

                listSelectionVm.TestAutomationId = UITestAutomation.SelectPrePurchaseRuleView.View;
                listSelectionVm.Title = "Vorverkaufsbeschränkung ignorieren";

                listSelectionVm.SelectItemCommand = new AsyncCommand(listSelectionVm, async (sender, param) =>
                {
                    if ((param?.FirstOrDefault() as string) is
                        { } selection)
                    {
                        var doIgnore = false;
                        // Only the localized YES text turns the override on; any other selected
                        // string, including NO, sets it to false.
                        if (selection == GetResString(Text.YES))
                        {
                            doIgnore = true;
                            CoreApp.AppLog.Error("Vorverkaufsbeschränkungen wurden ignoriert");
                        }

                        ParameterConfig.IgnorePrePurchaseRules = doIgnore;
                        // The title is rebuilt from the stored flag rather than from doIgnore, so
                        // it shows what ParameterConfig now holds.
                        prePurchaseRulesButton.Title =
                            $"Vorverkaufsbeschränkung ignorieren: {(ParameterConfig.IgnorePrePurchaseRules ? GetResString(Text.YES) : GetResString(Text.NO))}";

                        // Looks for a relational ticket shop view model among the main view
                        // model's sub view models and clears its products so they are rebuilt
                        // under the new rule; if none is present, nothing is cleared.
                        var relationalTicketShopViewModel = Presenter.MainViewModel.SubViewModels.FirstOrDefault(vm =>
                                vm is IRelationalTicketShopViewModel) as
                            IRelationalTicketShopViewModel;

                        relationalTicketShopViewModel?.ClearProducts();
                    }

                    // Unlike the other dialogs, this one is dismissed even when the parameter
                    // holds no string selection.
                    await Presenter.DismissDialogAsync(listSelectionVm);
                });

                await Presenter.PresentDialogAsync(listSelectionVm);
            });
            prePurchaseRulesButton.Title =
                $"Vorverkaufsbeschränkung ignorieren: {(ParameterConfig.IgnorePrePurchaseRules ? GetResString(Text.YES) : GetResString(Text.NO))}";

            // TimeService
            var timeServiceManipulationButton = new StyledActionMenuItem
            {
                TestAutomationId = UITestAutomation.AboutView.SimulateNextMonthButton,
                ShowDivider = true,
                TitleImageResource = CommonImageRessource.ICON_SETTINGS_SETTINGS
            };

            // Opens a date and time picker whose earliest allowed date is the current server time
            // without the active offset. Example: CurrentServerTime at day 10, 12:00 with an
            // Offset of two days gives MinDate day 8, 12:00; with no Offset, MinDate equals
            // CurrentServerTime.
            timeServiceManipulationButton.ButtonCommand = new AsyncCommand(async () =>
            {
                var minDate = _timeService.CurrentServerTime;
                var timeOffset = _timeService.Offset;
                if (timeOffset.HasValue)
                {
                    minDate = _timeService.CurrentServerTime - timeOffset.Value;
                }

                var neutralText = GetResString(Text.DATE_PICKER_POSITIVE_BUTTON_TEXT);
                // When GetResString returns exactly the resource key, the text is replaced with an
                // empty string.
                if (neutralText == Text.DATE_PICKER_POSITIVE_BUTTON_TEXT.Key)
                {
                    neutralText = string.Empty;
                }

                // The picker starts at the current server time; its neutral "now" button clears
                // the manipulation with SetToSpecificDate(null) and refreshes the title, while the
                // positive text is neutralText on Android and the localized OK text elsewhere.
                var config = new DatePickerConfig
                {
                    InitialDate = _timeService.CurrentServerTime,
                    MinDate = minDate,
                    NeutralButtonText = GetResString(Text.NOW),
                    NeutralButtonAction = () =>
                    {
                        _timeService.SetToSpecificDate(null);
                        timeServiceManipulationButton.Title =
                            $"Zeit Manipulation: {(_timeService.Offset == null ? GetResString(Text.NO) : _timeService.CurrentServerTime.ToString("dd.MM.yyyy HH:mm"))}";
                    },
                    PositiveButtonText = _platformService.GetPlatform() == Platform.Android
                        ? neutralText ?? "" : GetResString(Text.OK)
                };

                // A null result leaves the time service, the title and the products untouched.
                var result = await _dateAndTimePicker.GetDateAndTime(config);

                if (result is { } date)
                {
                    // Sets the chosen date, refreshes the title from the resulting Offset and
                    // starts a product reload without awaiting it.
                    _timeService.SetToSpecificDate(date);
                    timeServiceManipulationButton.Title =
                        $"Zeit Manipulation: {(_timeService.Offset == null ? GetResString(Text.NO) : _timeService.CurrentServerTime.ToString("dd.MM.yyyy HH:mm"))}";
                    CoreApp.GetService<ICommonProductService>()?.LoadFilteredProductsFromWebApi();
                }
            });
            // Title shows NO while Offset is null, otherwise the current server time formatted as
            // day, month, year, hours and minutes.
            timeServiceManipulationButton.Title =
                $"Zeit Manipulation: {(_timeService.Offset == null ? GetResString(Text.NO) : _timeService.CurrentServerTime.ToString("dd.MM.yyyy HH:mm"))}";

            // toggle load resources from server
            var isLoadingFromServer = await _keyValueDatabase.GetValueAsync<ToggleLoadingResourcesFromServerModel>(toggleLoadingResourcesFromServerDbKey);

            // First run: stores a model with IsLoading true so the entry exists for the toggle
            // command and the title below.
            if (isLoadingFromServer == null)
            {
                isLoadingFromServer =
                    new ToggleLoadingResourcesFromServerModel() { IsLoading = true };
                await _keyValueDatabase.SetValueAsync(toggleLoadingResourcesFromServerDbKey,
                    isLoadingFromServer);
            }

            var toggleResourceLoadingFromServerButton = new StyledActionMenuItem
            {
                TestAutomationId = UITestAutomation.AboutView.ToggleResourceLoadingFromServerButton,
                ShowDivider = true,
                Title = isLoadingFromServer.Text,
                TitleImageResource = CommonImageRessource.ICON_SETTINGS_SETTINGS
            };

            // Rereads the stored model on each tap, inverts IsLoading, writes it back and takes
            // the new title from the model's Text.
            toggleResourceLoadingFromServerButton.ButtonCommand = new AsyncCommand(async () =>
            {
                {
                    var isLoadingModel =
                        await _keyValueDatabase.GetValueAsync<ToggleLoadingResourcesFromServerModel>(
                            toggleLoadingResourcesFromServerDbKey);

                    isLoadingModel.IsLoading = !isLoadingModel.IsLoading;
                    await _keyValueDatabase.SetValueAsync(toggleLoadingResourcesFromServerDbKey,
                        isLoadingModel);

                    toggleResourceLoadingFromServerButton.Title = isLoadingModel.Text;
                }
            });

            // Load Resources from Server
            var loadResourcesFromServerButton = new StyledActionMenuItem
            {
                TestAutomationId = UITestAutomation.AboutView.LoadResourcesFromServerButton,
                ShowDivider = true,
                Title = "Load Resources from Server",
                TitleImageResource = CommonImageRessource.ICON_SETTINGS_SETTINGS
            };

            loadResourcesFromServerButton.ButtonCommand = new AsyncCommand(async () =>
            {
                {
                    // The flag is written with the synchronous SetValue before the reload is
                    // awaited.
                    _keyValueDatabase.SetValue(forceLoadingResourcesFromServerDbKey, new BoolDatabaseEntry { Value = true });
                    await CoreApp.GetService<IResourcesCacheService>()
                        .LoadResources();
                }
            });

            // Load Resources from App cache
            var loadResourcesFromAppCacheButton = new StyledActionMenuItem
            {
                TestAutomationId = UITestAutomation.AboutView.LoadResourcesFromAppCache,
                ShowDivider = true,
                Title = "Load Resources from App cache",
                TitleImageResource = CommonImageRessource.ICON_SETTINGS_SETTINGS
            };

            loadResourcesFromAppCacheButton.ButtonCommand = new AsyncCommand(async () =>
            {
                {
                    // The flag is written first, then LoadInitialResourcesState is called without
                    // awaiting.
                    _keyValueDatabase.SetValue(loadingResourcesFromCacheDbKey, new BoolDatabaseEntry { Value = true });
                    CoreApp.GetService<IResourcesCacheService>()
                        .LoadInitialResourcesState();
                }
            });

            // The appended order here is the order shown after the three navigation items.
            menuItemsToAdd.Add(targetSystemButton);
            menuItemsToAdd.Add(logLevelButton);
            menuItemsToAdd.Add(prePurchaseRulesButton);
            menuItemsToAdd.Add(timeServiceManipulationButton);
            menuItemsToAdd.AddRange(await OnInitTargetSystemSwitch());
            menuItemsToAdd.Add(toggleResourceLoadingFromServerButton);
            menuItemsToAdd.Add(loadResourcesFromServerButton);
            menuItemsToAdd.Add(loadResourcesFromAppCacheButton);
            // One AddRange call appends every developer item to the list behind MenuItems.
            _menuItemsList.AddRange(menuItemsToAdd);
        }

        /// <summary>
        /// Runs after each presentation: the base step first, then the version and last-update
        /// texts, then InitTargetSystemSwitch, which adds items only when the flag is stored as
        /// true.
        /// </summary>
        protected override async Task OnNotifyPresentationCompletedAsync()
        {
            await base.OnNotifyPresentationCompletedAsync();
            var systemInfoHelper = CoreApp.GetService<ISystemInfoHelper>();
            var lastUpdate = string.Empty;
            // The app version is followed by a space and lastUpdate, and the result is inserted
            // into the APP_VERSION resource format.
            var getAppVersion = $"{systemInfoHelper.GetAppVersion()} {lastUpdate}";
            Version = string.Format(GetResString(Text.APP_VERSION), getAppVersion);

            LastUpdate = $"Last update ...";

            await InitTargetSystemSwitch();
        }
    }
}
