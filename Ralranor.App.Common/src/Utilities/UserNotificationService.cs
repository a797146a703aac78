/*
 * Loads customer notifications from the web API and decides which ones the user should see. A
 * notification qualifies if it passes platform, login, app version, time window and language
 * checks and its Guid is not in a list stored in the key-value database. The typed loaders pass
 * wallet and ticket shop notifications to listeners through events. DisplayNotifications presents
 * default-type ones as dialogs one after another, records their Guids and writes the list back
 * once at the end. The database key comes from configuration, and construction fails without it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.Api.Core.BaseTypes;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Settings;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Information;
using static Ralranor.App.Module.VasWebApi.VasWebApi;

namespace Ralranor.App.Common.Utilities
{
    public class UserNotificationService : IUserNotificationService
    {
        private readonly IKeyValueDatabase _keyValueDatabase;
        private readonly ITimeService       _timeService;
        private readonly IVasWebApi _webApi;
        private readonly ISystemInfoHelper _systemInfoHelper;
        private readonly IPlatformService _platformService;
        private readonly IAppVersionUpdateHelper _appVersionUpdateHelper;
        private readonly IPresenter _presenter;
        /// <summary>
        /// Falls back to resolving the view model from coreApp; the same instance is reused for
        /// every dialog.
        /// </summary>
        private readonly ICustomerNotificationViewModel _customerNotificationViewModel;

        private readonly string _userNotificationKey;

        /// <summary>
        /// Set while DisplayNotifications runs; a call arriving meanwhile returns at once without
        /// doing anything.
        /// </summary>
        private bool _inProgress;

        public UserNotificationService(ICoreApp coreApp, IConfiguration configuration, IVasWebApi webApi, ITimeService timeService, IKeyValueDatabase keyValueDatabase,
                                       ISystemInfoHelper systemInfoHelper, IPlatformService platformService, IAppVersionUpdateHelper appVersionUpdateHelper, 
                                       IPresenter presenter, ICustomerNotificationViewModel customerNotificationViewModel = null)
        {
            _webApi = webApi;
            _timeService = timeService;
            _keyValueDatabase = keyValueDatabase;
            _systemInfoHelper = systemInfoHelper;
            _platformService = platformService;
            _appVersionUpdateHelper = appVersionUpdateHelper;
            _presenter = presenter;

            _userNotificationKey = configuration.GetValue<string>(CommonConfigValues.UserNotificationDbKey);
            _inProgress = false;

            _customerNotificationViewModel = customerNotificationViewModel ?? coreApp.GetService<ICustomerNotificationViewModel>();

            // A missing or blank configured key makes construction throw ArgumentNullException.
            if (string.IsNullOrWhiteSpace(_userNotificationKey))
            {
                throw new ArgumentNullException();
            }
        }

        /// <summary>
        /// A notification is displayable only when all six conditions hold.
        /// </summary>
        public bool IsDisplayable(CustomerNotification notification, IList<UserNotification> notificationsAlreadyDisplayed)
        {
            // Logged in means the session carries a customer email.
            var isLoggedIn = _webApi.Session?.LoginData?.Customer?.EMail != null;
            var platform = _platformService.GetPlatform();

            var dateTimeFormat = "yyyyMMdd_HHmmss";

            var currentServerTime = _timeService.CurrentServerTime;

            var notificationAlreadyDisplayed = notificationsAlreadyDisplayed.FirstOrDefault(n => n.Guid == notification.GuidString) != null;
            // Both matches any platform; otherwise the platform must match the device's.
            var correctPlatform = (notification.Platform == NotificationPlatform.Both) || (notification.Platform == NotificationPlatform.Android && platform == Platform.Android) ||
                                  (notification.Platform == NotificationPlatform.Ios && platform == Platform.iOS);
            var isIgnored = notification.IsIgnore || (notification.IsShowOnlyIfLoggedIn && !isLoggedIn);
            // Checked only when a minimum version is given; a false result from CompareVersion for
            // the app's version against it blocks the notification.
            var minimumAppVersionNotReached = !string.IsNullOrWhiteSpace(notification.MinimumAppVersion) && !_appVersionUpdateHelper.CompareVersion(_systemInfoHelper.GetAppVersion(), notification.MinimumAppVersion);

            // Blank bounds on both sides count as always in time; otherwise both must parse as
            // yyyyMMdd_HHmmss and satisfy from <= now < until, so a notification with only one
            // bound, or an unparsable one, is never shown.
            var inTime = string.IsNullOrWhiteSpace(notification.TimeShowFrom_yyyyMMdd_HHmmss) && string.IsNullOrWhiteSpace(notification.TimeShowUntil_yyyyMMdd_HHmmss) ||
                    DateTime.TryParseExact(notification.TimeShowFrom_yyyyMMdd_HHmmss, dateTimeFormat, new CultureInfo("de-DE"), DateTimeStyles.None, out var fromTime) &&
                    DateTime.TryParseExact(notification.TimeShowUntil_yyyyMMdd_HHmmss, dateTimeFormat, new CultureInfo("de-DE"), DateTimeStyles.None, out var untilTime) && fromTime <= currentServerTime && untilTime > currentServerTime;

            // A blank language shows for everyone; otherwise the text must parse to a LanguageId
            // equal to the app language.
            var showForLanguage = string.IsNullOrWhiteSpace(notification.Language) || Enum.TryParse<LanguageId>(notification.Language, out var lang) && _systemInfoHelper.GetLanguage() == lang;

            return !notificationAlreadyDisplayed &&
                   correctPlatform &&
                   !isIgnored &&
                   !minimumAppVersionNotReached &&
                   inTime &&
                   showForLanguage;
        }

        public event EventHandler WalletNotificationsLoaded;

        public async Task GetWalletNotificationsAsync()
        {
            var walletNotifications = await GetNotificationsAsync(NotificationTypes.Wallet);

            // GetNotificationsAsync returns an empty list rather than null on failure, so
            // listeners may receive an empty list.
            if (walletNotifications != null)
            {
                WalletNotificationsLoaded?.Invoke(this, new UserNotificationsEventArgs{Notifications = walletNotifications});
            }
        }

        public event EventHandler TicketShopNotificationsLoaded;

        public async Task GetTicketShopNotificationsAsync()
        {
            var ticketShopNotifications = await GetNotificationsAsync(NotificationTypes.TicketShop);

            if (ticketShopNotifications != null)
            {
                TicketShopNotificationsLoaded?.Invoke(this, new UserNotificationsEventArgs{Notifications = ticketShopNotifications});
            }
        }

        /// <summary>
        /// Runs the ticket shop load first, then the wallet load, one after the other.
        /// </summary>
        public async Task UpdateShownUserNotifications()
        {
            await GetTicketShopNotificationsAsync();
            await GetWalletNotificationsAsync();
        }

        private async Task<List<ICustomerNotification>> GetNotificationsAsync(NotificationTypes type)
        {
            var notificationsResponse = await (_webApi.InformationApi?.LoadCustomerNotifications());

            // A missing, unsuccessful or empty response yields an empty list.
            if (notificationsResponse?.Content == null || !notificationsResponse.Success || !notificationsResponse.Content.Any())
            {
                return new List<ICustomerNotification>();
            }

            // The displayed list is read fresh on each call; a null result is treated as empty.
            var notificationsAlreadyDisplayed = await _keyValueDatabase.GetValuesAsync<UserNotification>(_userNotificationKey) ?? new List<UserNotification>();
            // Only filters; marking a notification as displayed is left to
            // SetNotificationsAlreadyDisplayedAsync.
            var notificationsToReturn = notificationsResponse.Content
                                                             .Where(notification => IsDisplayable(notification, notificationsAlreadyDisplayed) && notification.Type == type)
                                                             ?.Select(notification => (ICustomerNotification) notification)
                                                             .ToList();
            return notificationsToReturn;
        }

        /// <summary>
        /// Returns false for null; otherwise appends the Guid without a duplicate check, writes the
        /// whole list back and returns the database's result.
        /// </summary>
        public async Task<bool> SetNotificationsAlreadyDisplayedAsync(ICustomerNotification notification)
        {
            if (notification == null)
            {
                return false;
            }

            var notificationsAlreadyDisplayed = await _keyValueDatabase.GetValuesAsync<UserNotification>(_userNotificationKey) ?? new List<UserNotification>();
            notificationsAlreadyDisplayed.Add(new UserNotification{Guid = notification.GuidString});
            return await _keyValueDatabase.SetValuesAsync(_userNotificationKey, notificationsAlreadyDisplayed);
        }

        public async Task DisplayNotifications()
        {
            if (_inProgress == false)
            {
                _inProgress = true;

                var notificationsResponse = await _webApi.InformationApi.LoadCustomerNotifications();

                if (notificationsResponse.Success && notificationsResponse.Content != null)
                {
                    var notificationsAlreadyDisplayed = await _keyValueDatabase.GetValuesAsync<UserNotification>(_userNotificationKey) ?? new List<UserNotification>();

                    foreach (var notification in notificationsResponse.Content)
                    {
                        // Only Default-type notifications are presented as dialogs here.
                        if (IsDisplayable(notification, notificationsAlreadyDisplayed) && notification.Type == NotificationTypes.Default)
                        {
                            var dateTimeFormat = "yyyyMMdd_HHmmss";

                            // With no bounds, fromTime and untilTime stay at MinValue and
                            // MaxValue, so the window check below passes.
                            var noTimeBounds = string.IsNullOrWhiteSpace(notification.TimeShowFrom_yyyyMMdd_HHmmss) && string.IsNullOrWhiteSpace(notification.TimeShowUntil_yyyyMMdd_HHmmss);
                            var fromTime = DateTime.MinValue;
                            var untilTime = DateTime.MaxValue;
                            if (noTimeBounds ||
                                DateTime.TryParseExact(notification.TimeShowFrom_yyyyMMdd_HHmmss, dateTimeFormat, new CultureInfo("de-DE"), DateTimeStyles.None, out fromTime) &&
                                DateTime.TryParseExact(notification.TimeShowUntil_yyyyMMdd_HHmmss, dateTimeFormat, new CultureInfo("de-DE"), DateTimeStyles.None, out untilTime))
                            {
                                var currentServerTime = _timeService.CurrentServerTime;

                                if (fromTime <= currentServerTime && untilTime > currentServerTime)
                                {
                                    // Adding to the same in-memory list that IsDisplayable
                                    // receives means a repeated Guid later in this response is
                                    // skipped.
                                    notificationsAlreadyDisplayed.Add(new UserNotification{Guid = notification.GuidString});

                                    var viewModel = _customerNotificationViewModel;
                                    viewModel.SetNotification(notification);

                                    // Each dialog is awaited, so dialogs appear one at a time,
                                    // with the shared view model reset for each notification.
                                    await _presenter.PresentDialogAsync(viewModel);
                                }
                            }
                        }
                    }

                    // The list is persisted once after the loop, even when no dialog was shown.
                    await _keyValueDatabase.SetValuesAsync(_userNotificationKey, notificationsAlreadyDisplayed);
                }

                _inProgress = false;
            }
        }
    }
}
