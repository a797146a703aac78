/*
 * Schedules local reminder notifications for wallet tickets in three categories: month tickets
 * (gattungsId starting with 007 or 008), employee tickets and flex tickets. Each tap opens either
 * the shop's product dialog or the wallet tab. AddNotificationsAsync sorts each wallet item into a
 * category, and CreateNotification turns per-category property sets into NotificationItem objects.
 * When several month tickets exist, only the newest keeps its reminder and the others are deleted
 * from the notification service. Flex reminders use ids built from order number plus a suffix,
 * which GetSpecialTicketIdsFromWalletItem and CheckForGattungsIdMatch rebuild to map a
 * notification id back to its gattungsId.
 */
using Ralranor.Api.Core.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Services;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Common;
using Ralranor.App.Common.Enquiry;
using Ralranor.App.Common.SpecialTickets;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Common.ProductPresentation;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.ProductPresentation.ProductDialog;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.Wallet;
using Ralranor.App.Core.UserTracking;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Order = Ralranor.App.Module.VasWebApi.Models.ProductSearch.Order;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Norravia.Product;
using WalletItem = Ralranor.App.Module.TicketingApp.WalletItem;
using INotificationService = Ralranor.App.Core.Contracts.INotificationService;
using ProductPresentation = Ralranor.App.Common.ProductPresentation.ProductPresentation;

namespace Ralranor.App.Norravia.Utilities
{
    /// <summary>
    /// Holds no per-ticket state; the only mutable field is the guard flag that keeps overlapping
    /// AddNotificationsAsync runs apart.
    /// </summary>
    public class NorraviaNotificationHelper : INotificationHelper
    {
        #region private fields

        /// <summary>
        /// A month ticket reminder fires this many days before ValidTo, so a ticket ending on day
        /// 10 at 08:00 is reminded on day 8 at 08:00.
        /// </summary>
        private const int RemindDaysMonthTickets = 2;
        /// <summary>
        /// Employee reminders fire this many hours before ValidTo, so an end at 20:00 gives a
        /// reminder at 13:00.
        /// </summary>
        private const int RemindHoursEmployeeTickets = 7;
        /// <summary>
        /// Flex tickets get two reminders, 2 and 7 days before the redeem deadline, each as its own
        /// notification.
        /// </summary>
        private const int RemindDaysFlexTicket2DaysTickets = 2;
        private const int RemindDaysFlexTicket7DaysTickets = 7;

        /// <summary>
        /// AddNotificationsAsync also uses the long-term channel id to find which notifications are
        /// month ticket reminders when pruning older ones.
        /// </summary>
        public const string LongTermTicketsChannelId = "LongTermTicketsNotifications";
        public const string EmployeeTicketsChannelId = "EmployeeTicketsNotifications";
        public const string FlexTicketsChannelId = "FlexTicketsNotifications";
        /// <summary>
        /// Both icon names are set on every NotificationItem, whatever the category.
        /// </summary>
        private const string IconId = "norravia_notification_icon";
        private const string LargeIconId = "ic_norravia_tickets_round";

        /// <summary>
        /// Appended to the order number to give the two flex reminders distinct ids, e.g. order
        /// 12345 gives "12345-2d" and "12345-7d"; GetSpecialTicketIdsFromWalletItem rebuilds the
        /// same strings, so both places must stay in step.
        /// </summary>
        private const string FlexTickets2DaysIdAdditon = "-2d";
        private const string FlexTickets7DaysIdAdditon = "-7d";
        private readonly ICoreApp _coreApp;
        private readonly IPresenter _presenter;
        private readonly IResourcesCacheService _resourcesCacheService;
        private readonly IFeatureFlags _featureFlags;
        private readonly ITimeService _timeService;
        private readonly INotificationService _notificationService;
        private readonly IProductService _productService;
        /// <summary>
        /// True only while an AddNotificationsAsync run is in progress.
        /// </summary>
        private bool _notificationsBeingAdded;

        #endregion

        #region constructor

        /// <summary>
        /// Only _notificationService and _presenter are null-checked later; the other dependencies
        /// are used directly.
        /// </summary>
        public NorraviaNotificationHelper(ICoreApp coreApp, IPresenter presenter, IResourcesCacheService resourcesCacheService,
            IProductService productService, INotificationService notificationService, IFeatureFlags featureFlags, ITimeService timeService)
        {
            _coreApp = coreApp;
            _presenter = presenter;
            _resourcesCacheService = resourcesCacheService;
            _productService = productService;
            _notificationService = notificationService;
            _featureFlags = featureFlags;
            _timeService = timeService;
            _notificationsBeingAdded = false;
        }

        /// <summary>
        /// Resolves a text resource to its cached localized string; used for titles, messages and
        /// channel labels.
        /// </summary>
        private string GetResString(ITextResource resEnum)
        {
            return _resourcesCacheService.GetResString(resEnum);
        }

        #endregion

        #region public methods

        /// <summary>
        /// Does nothing when the notifications feature flag is off. Builds reminders for every
        /// qualifying ticket, removes the month reminders that are not for the newest month ticket,
        /// then adds the rest and deletes the removed ones from the notification service.
        /// </summary>
        public async Task AddNotificationsAsync(IEnumerable<WalletItem> validTicketsFromWebApi)
        {
            // The flag makes overlapping calls return without work while one run is in progress;
            // it is reset when the run ends, including when an exception escapes.
            if (_featureFlags.HasNotifications && !_notificationsBeingAdded)
            {
                _notificationsBeingAdded = true;
                try
                {
                var notifications = new List<INotificationItem>();
                foreach (var wallet in validTicketsFromWebApi)
                {
                    // Items without a gattungsId cannot be classified and get no reminder.
                    if (wallet.GattungsId != null)
                    {
                        IEnumerable<INotificationItem> currentNotifications = null;
                        // The month prefixes are tested before the employee prefix, so an id
                        // matching both is treated as a month ticket.
                        if (wallet.GattungsId.StartsWith("007", StringComparison.Ordinal) || wallet.GattungsId.StartsWith("008", StringComparison.Ordinal))
                        {
                            currentNotifications = CreateNotification(wallet, NorraviaNotificationTicket.MonthTicket);
                        }
                        else if (wallet.GattungsId.StartsWith(NorraviaTicketItemHelperConstants.EmployeeTicketGattungsIdFirstPart))
                        {
                            currentNotifications = CreateNotification(wallet, NorraviaNotificationTicket.EmployeeTicket);
                        }
                        else if (wallet.GattungsId.Equals(NorraviaTicketItemHelperConstants.FlexTicketGattungsId, StringComparison.Ordinal) &&
                                 wallet.MaxEntitlements > wallet.Entitlement)
                        {
                            // Flex reminders are only built while entitlements remain: 5 allowed
                            // and 3 used gives reminders, 5 and 5 gives none.
                            currentNotifications = CreateNotification(wallet, NorraviaNotificationTicket.FlexTicket);
                        }

                        // CreateNotification returns null when the item has no ValidTo, so null is
                        // skipped here.
                        if (currentNotifications != null && currentNotifications.Any())
                        {
                            notifications.AddRange(currentNotifications);
                        }
                    }
                }

                var removableNotifications = new List<INotificationItem>();
                // Same month test as above; the query is lazy and is evaluated again each time it
                // is enumerated below.
                var monthTicketsInWallet = validTicketsFromWebApi.Where(wi => wi.GattungsId != null && (wi.GattungsId.StartsWith("007", StringComparison.Ordinal) || wi.GattungsId.StartsWith("008", StringComparison.Ordinal)));
                // With zero or one month ticket nothing is pruned and its reminder stays.
                if (monthTicketsInWallet != null && monthTicketsInWallet.Count() > 1)
                {
                    // The newest month ticket is the one with the greatest LayoutData.ValidFrom;
                    // on a tie the first in sequence order wins. Its TicketId matches a month
                    // notification Id because CreateMonthTicketNotificationProperties uses
                    // TicketId as the Id. Tickets valid from day 1 and day 31 keep only the day 31
                    // reminder.
                    var newestMonthTicketId = monthTicketsInWallet.FirstOrDefault(t => t.LayoutData.ValidFrom == monthTicketsInWallet.Max(tMax => tMax.LayoutData.ValidFrom)).LayoutData.TicketId;
                    // A blank id cannot identify the reminder to keep, so in that case all month
                    // reminders are kept.
                    if (!string.IsNullOrWhiteSpace(newestMonthTicketId))
                    {
                        // Collected before RemoveAll so the same set is deleted from the service
                        // and left out of the add; employee and flex reminders are never touched.
                        removableNotifications.AddRange(notifications.Where(n => n.ChannelId == LongTermTicketsChannelId && n.Id != newestMonthTicketId));
                        notifications.RemoveAll(n => n.ChannelId == LongTermTicketsChannelId && n.Id != newestMonthTicketId);
                    }
                }

                // Without a notification service the computed lists are simply discarded.
                if (_notificationService != null)
                {
                    if (notifications.Count > 0)
                    {
                        // Additions are awaited before any deletion is issued.
                        await _notificationService.AddNotifications(notifications);
                    }

                    if (removableNotifications?.Count > 0)
                    {
                        foreach (var removableNotification in removableNotifications)
                        {
                            // Each older month reminder is deleted by its ticket id.
                            _notificationService.DeleteNotification(removableNotification.Id);
                        }
                    }
                }

                }
                finally
                {
                    _notificationsBeingAdded = false;
                }
            }
        }

        /// <summary>
        /// Uses the same category order as AddNotificationsAsync but no entitlement check for flex
        /// tickets; returns null for any other gattungsId.
        /// </summary>
        public ICommand GetNotificationCommand(string gattungsId)
        {
            if (gattungsId.StartsWith("007", StringComparison.Ordinal) || gattungsId.StartsWith("008", StringComparison.Ordinal))
            {
                return new AsyncCommand(() => OpenProduct(gattungsId, NorraviaNotificationTicket.MonthTicket));
            }
            else if (gattungsId.StartsWith(NorraviaTicketItemHelperConstants.EmployeeTicketGattungsIdFirstPart))
            {
                return new AsyncCommand(OpenWalletViewModel);
            }
            else if (gattungsId.Equals(NorraviaTicketItemHelperConstants.FlexTicketGattungsId, StringComparison.Ordinal))
            {
                return new AsyncCommand(() => OpenProduct(gattungsId, NorraviaNotificationTicket.FlexTicket));
            }
            return null;
        }

        /// <summary>
        /// Returns each order that has at least one sale in one of the three categories, keeping
        /// the input order; the break after a match adds an order only once even if several sales
        /// qualify. Empty input gives an empty list.
        /// </summary>
        public IEnumerable<Order> GetPossibleNotifications(IEnumerable<Order> orders)
        {
            var notificationOrders = new List<Order>();
            foreach (var order in orders)
            {
                foreach (var sale in order.Sales)
                {
                    if (sale.Product.IdentExternal.StartsWith("007", StringComparison.Ordinal) || sale.Product.IdentExternal.StartsWith("008", StringComparison.Ordinal))
                    {
                        notificationOrders.Add(order);
                        break;
                    }
                    else if (sale.Product.IdentExternal.StartsWith(NorraviaTicketItemHelperConstants.EmployeeTicketGattungsIdFirstPart))
                    {
                        notificationOrders.Add(order);
                        break;
                    }
                    else if (sale.Product.IdentExternal.Equals(NorraviaTicketItemHelperConstants.FlexTicketGattungsId, StringComparison.Ordinal))
                    {
                        notificationOrders.Add(order);
                        break;
                    }
                }
            }
            return notificationOrders;
        }

        /// <summary>
        /// Maps a notification id back to a gattungsId. Wallet items are checked first, by TicketId
        /// (month and employee ids) or by rebuilt flex ids; bundle tickets are checked next using
        /// their order number. Returns null when nothing matches, e.g. "12345-7d" against a flex
        /// wallet item with order 12345 yields the flex gattungsId.
        /// </summary>
        public string CheckForGattungsIdMatch(string id, IEnumerable<WalletItem> walletItems, IEnumerable<Tuple<ProductGroupType, BundleTicket>> bundleTickets)
        {
            bool comparer(string comparableId) =>
                id == comparableId;

            // True when any rebuilt special id equals the searched id; non-flex items give an
            // empty list and so never match here.
            bool specialTicketComparer(string gId, long orderNr) =>
                GetSpecialTicketIdsFromWalletItem(gId, orderNr)?.FirstOrDefault(comparer) != null;

            return walletItems.FirstOrDefault(w => w.LayoutData.TicketId == id || specialTicketComparer(w.GattungsId, w.OrderNumber))?.GattungsId
            ?? bundleTickets.FirstOrDefault(bt => specialTicketComparer(bt.Item2.ProductItem.GattungId, GetBundleTicketOrderNumber(bt.Item2)))?.Item2?.ProductItem?.GattungId;
        }
        #endregion

        #region private methods

        /// <summary>
        /// creates multiple notifications for each notification message
        /// </summary>
        private IEnumerable<NotificationItem> CreateNotification(WalletItem walletItem, NorraviaNotificationTicket ticketType)
        {
            // A missing LayoutData or ValidTo means no reminder date can be computed; the caller
            // treats null as nothing to add.
            if (walletItem.LayoutData?.ValidTo == null)
            {
                return null;
            }

            // Month and employee reminders count back from ValidTo.
            var validTo = walletItem.LayoutData.ValidTo.Value;
            var notificationPropertiesList = new List<NorraviaNotificationProperties>();
            switch (ticketType)
            {
                case NorraviaNotificationTicket.MonthTicket:
                    var monthTicketNotificationProperties = CreateMonthTicketNotificationProperties(walletItem, validTo);
                    notificationPropertiesList.Add(monthTicketNotificationProperties);
                    break;
                case NorraviaNotificationTicket.EmployeeTicket:
                    var employeeTicketNotificationProperties = CreateEmployeeTicketNotificationProperties(walletItem, validTo);
                    notificationPropertiesList.Add(employeeTicketNotificationProperties);
                    break;
                case NorraviaNotificationTicket.FlexTicket:
                    // Flex reminders count back from RedeemUntil when it is set, otherwise from
                    // ValidTo.
                    validTo = walletItem.RedeemUntil != null ? walletItem.RedeemUntil.Value : walletItem.LayoutData.ValidTo.Value;
                    var flexTicketNotificationProperties = CreateFlexTicketNotificationProperties(walletItem, validTo);
                    notificationPropertiesList.AddRange(flexTicketNotificationProperties);
                    break;
                default:
                    break;
            }

            var notificationItems = new List<NotificationItem>();

            // One NotificationItem per property set: one for month and employee tickets, two for
            // flex tickets.
            foreach (var notificationProperties in notificationPropertiesList)
            {
                // Banner, vibration, sound, icons and LED colour are the same for every category;
                // only id, date, texts, command and channel vary.
                var notificationItem = new NotificationItem(
                    notificationProperties.Id,
                    notificationProperties.RemindDate,
                    IconId,
                    notificationProperties.NotificationTitle,
                    notificationProperties.NotificationMessage,
                    notificationProperties.ClickCommand)
                {
                    DisplayBanner = true,
                    Vibrate = true,
                    PlayDefaultSound = true,
                    LargeIcon = LargeIconId,
                    ChannelId = notificationProperties.ChannelId,
                    ChannelTitle = notificationProperties.ChannelTitle,
                    ChannelMessage = notificationProperties.ChannelMessage,
                    UseLedColor = true,
                    LedColor = CommonColor.NotificationLEDColor
                };
                notificationItems.Add(notificationItem);
            }

            return notificationItems;
        }

        /// <summary>
        /// The id is the ticket's TicketId, which the month pruning in AddNotificationsAsync
        /// depends on. The title shows the product name, and the message shows the product name
        /// followed by the class tag.
        /// </summary>
        private NorraviaNotificationProperties CreateMonthTicketNotificationProperties(WalletItem walletItem, DateTime validToDate)
        {
            return new NorraviaNotificationProperties
            {
                Id = walletItem.LayoutData.TicketId,
                RemindDate = validToDate.AddDays(-RemindDaysMonthTickets),
                NotificationTitle = string.Format(GetResString(Ralranor.App.Module.Ticketing.Text.TIME_TICKETS_NOTIFICATION_TITLE), walletItem.LayoutData.TariffProductName),
                NotificationMessage = string.Format(GetResString(Ralranor.App.Module.Ticketing.Text.TIME_TICKETS_NOTIFICATION_TEXT), walletItem.LayoutData.TariffProductName + " " + walletItem.LayoutData.TariffClassTag),
                ClickCommand = new AsyncCommand(() => OpenProduct(walletItem.GattungsId, NorraviaNotificationTicket.MonthTicket)),
                ChannelId = LongTermTicketsChannelId,
                ChannelTitle = GetResString(NorraviaText.LBL_GRP_LONGTERM_TICKETS),
                ChannelMessage = GetResString(NorraviaText.NOTIFICATION_LONGTERM_TICKETS_MESSAGE)
            };
        }

        /// <summary>
        /// Tapping opens the wallet and focuses the newest employee ticket instead of a shop
        /// product.
        /// </summary>
        private NorraviaNotificationProperties CreateEmployeeTicketNotificationProperties(WalletItem walletItem, DateTime validToDate)
        {
            return new NorraviaNotificationProperties
            {
                Id = walletItem.LayoutData.TicketId,
                RemindDate = validToDate.AddHours(-RemindHoursEmployeeTickets),
                NotificationTitle = string.Format(GetResString(NorraviaText.EMPLOYEE_TICKETS_NOTIFICATION_TITLE), walletItem.LayoutData.TariffProductName),
                NotificationMessage = string.Format(GetResString(NorraviaText.EMPLOYEE_TICKETS_NOTIFICATION_TEXT)),
                ClickCommand = new AsyncCommand(OpenWalletViewModel),
                ChannelId = EmployeeTicketsChannelId,
                ChannelTitle = GetResString(NorraviaText.NOTIFICATION_EMPLOYEE_TICKETS_CHANNEL_TITLE),
                ChannelMessage = GetResString(NorraviaText.NOTIFICATION_EMPLOYEE_TICKETS_CHANNEL_MESSAGE)
            };
        }

        /// <summary>
        /// Both reminders share title, command and channel and differ only in id suffix, date
        /// offset and message text. Their ids come from the order number, not TicketId, which is
        /// why CheckForGattungsIdMatch needs the rebuilt ids.
        /// </summary>
        private IEnumerable<NorraviaNotificationProperties> CreateFlexTicketNotificationProperties(WalletItem walletItem, DateTime validToDate)
        {
            var notitificationPropertiesFor2Days = new NorraviaNotificationProperties
            {
                Id = $"{walletItem.OrderNumber}{FlexTickets2DaysIdAdditon}",
                RemindDate = validToDate.AddDays(-RemindDaysFlexTicket2DaysTickets),
                NotificationTitle = string.Format(GetResString(NorraviaText.FLEX_TICKETS_NOTIFICATION_TITLE), walletItem.LayoutData.TariffProductName),
                NotificationMessage = string.Format(GetResString(NorraviaText.NOTIFICATION_FLEX_TICKETS_2DAYS_TEXT)),
                ClickCommand = new AsyncCommand(() => OpenProduct(walletItem.GattungsId, NorraviaNotificationTicket.FlexTicket)),
                ChannelId = FlexTicketsChannelId,
                ChannelTitle = GetResString(NorraviaText.NOTIFICATION_FLEX_TICKETS_CHANNEL_TITLE),
                ChannelMessage = GetResString(NorraviaText.NOTIFICATION_FLEX_TICKETS_CHANNEL_MESSAGE)
            };

            var notitificationPropertiesFor7Days = new NorraviaNotificationProperties
            {
                Id = $"{walletItem.OrderNumber}{FlexTickets7DaysIdAdditon}",
                RemindDate = validToDate.AddDays(-RemindDaysFlexTicket7DaysTickets),
                NotificationTitle = string.Format(GetResString(NorraviaText.FLEX_TICKETS_NOTIFICATION_TITLE), walletItem.LayoutData.TariffProductName),
                NotificationMessage = string.Format(GetResString(NorraviaText.NOTIFICATION_FLEX_TICKETS_7DAYS_TEXT)),
                ClickCommand = new AsyncCommand(() => OpenProduct(walletItem.GattungsId, NorraviaNotificationTicket.FlexTicket)),
                ChannelId = FlexTicketsChannelId,
                ChannelTitle = GetResString(NorraviaText.NOTIFICATION_FLEX_TICKETS_CHANNEL_TITLE),
                ChannelMessage = GetResString(NorraviaText.NOTIFICATION_FLEX_TICKETS_CHANNEL_MESSAGE)
            };

            var notitificationPropertiesList = new List<NorraviaNotificationProperties>
            {
                notitificationPropertiesFor2Days,
                notitificationPropertiesFor7Days
            };

            return notitificationPropertiesList;
        }

        /// <summary>
        /// Returns an empty list for a blank gattungsId, an order number of 0 or any non-flex
        /// gattungsId. For a flex ticket it returns the 2-day id, then the 7-day id, matching
        /// CreateFlexTicketNotificationProperties.
        /// </summary>
        public IEnumerable<string> GetSpecialTicketIdsFromWalletItem(string gattungsId, long orderNumber)
        {
            if (string.IsNullOrWhiteSpace(gattungsId) || orderNumber == 0)
            {
                return new List<string>();
            }

            var possibleTicketIds = new List<string>();

            if (gattungsId.Equals(NorraviaTicketItemHelperConstants.FlexTicketGattungsId, StringComparison.Ordinal))
            {
                possibleTicketIds.Add($"{orderNumber}{FlexTickets2DaysIdAdditon}");
                possibleTicketIds.Add($"{orderNumber}{FlexTickets7DaysIdAdditon}");
            }
            return possibleTicketIds;
        }

        /// <summary>
        /// Maps the gattungsId to a shop product id and opens its product dialog. Employee tickets
        /// and unmatched ids leave productId empty, so nothing opens.
        /// </summary>
        private async Task OpenProduct(string gattungsId, NorraviaNotificationTicket ticketType)
        {
            if (string.IsNullOrWhiteSpace(gattungsId))
            {
                return;
            }

            var productId = "";
            if (ticketType == NorraviaNotificationTicket.MonthTicket)
            {
                // Any 007 prefix maps to the first product, the exact id "008-16" to the bike
                // product, and every other 008 id to the plain month product.
                if (gattungsId.StartsWith("007", StringComparison.Ordinal))
                {
                    productId = "X7D_TIME_TICKETS";
                }
                else if (gattungsId.Equals("008-16", StringComparison.Ordinal))
                {
                    productId = "MONTH_TIME_TICKETS_BIKE";
                }
                else
                {
                    productId = "MONTH_TIME_TICKETS";
                }
            }
            else if (ticketType == NorraviaNotificationTicket.FlexTicket)
            {
                // Only the exact flex gattungsId opens the flex product.
                productId = gattungsId.Equals(NorraviaTicketItemHelperConstants.FlexTicketGattungsId, StringComparison.Ordinal) ? "FLEX_TICKETS" : "";
            }

            if (!string.IsNullOrWhiteSpace(productId))
            {
                // The tariff version is picked for the current server time, and that same version
                // is used both for the group type lookup and for the dialog, so both stay
                // consistent.
                var tariffVersion = _productService.GetPossibleTariffVersion("VBB", _timeService.CurrentServerTime);
                var productGroupType = _productService.FindProductGroupType(productId, "VBB", tariffVersion);
                await OpenProductDisplay(productGroupType, tariffVersion);
            }
        }

        /// <summary>
        /// Refreshes the wallet first so a newly bought ticket is found, then picks the employee
        /// ticket with the latest ValidFrom. If there is none, a null id opens the wallet tab
        /// without jumping.
        /// </summary>
        private async Task OpenWalletViewModel()
        {
            var walletService = _coreApp.GetService<IWalletService>();
            await walletService?.UpdateWalletAsync(false);
            var existingTickets = walletService?.GetWalletDbItems();
            var validEmployeeTicketItems = existingTickets?.Where(t => t.GattungsId.StartsWith(NorraviaTicketItemHelperConstants.EmployeeTicketGattungsIdFirstPart));
            var ticketToFocus = validEmployeeTicketItems?.OrderByDescending(t => t.LayoutData.ValidFrom)?.FirstOrDefault();
            await OpenWalletViewModel(ticketToFocus?.ExternalTicketId);
        }

        /// <summary>
        /// Acts only when the main presentation is an IMainViewModel. Dialogs are dismissed before
        /// the tab switch, and the jump happens only if the tab now shown is the wallet and the id
        /// is not blank.
        /// </summary>
        private async Task OpenWalletViewModel(string ticketId)
        {
            var tabItem = _presenter?.MainPresentation?.ViewModel;

            if (tabItem is IMainViewModel mainVm)
            {
                await _presenter.DismissAllDialogsAsync();
                var walletIndex = mainVm.Tabs.GetTabIndex<IWalletViewModel>();
                if (walletIndex >= 0)
                {
                    mainVm.CurrentTabIndex = walletIndex;
                    if (mainVm.CurrentTabViewModel is IWalletViewModel walletVM && !string.IsNullOrWhiteSpace(ticketId))
                    {
                        await walletVM.JumpToTicket(ticketId, false);
                    }
                }
            }
        }

        /// <summary>
        /// Switches to the shop tab when one exists, but the product dialog is presented even if no
        /// shop tab was found.
        /// </summary>
        private async Task OpenProductDisplay(ProductGroupType type, DateTime tariffVersion)
        {
            var tabItem = _presenter?.MainPresentation?.ViewModel;

            if (tabItem is IMainViewModel mainVm)
            {
                await _presenter.DismissAllDialogsAsync();
                var shopIndex = mainVm.Tabs.GetTabIndex<ITicketShopViewModel>();
                if (shopIndex >= 0)
                {
                    mainVm.CurrentTabIndex = shopIndex;
                }

                var source = new ProductPresentation.ProductGroupTypeModel(_coreApp, type, "VBB", tariffVersion, 2);

                // A fresh view model is resolved from the app, and Setup must run before it is
                // presented.
                var productDisplayViewModel = _coreApp.GetService<IProductDisplayViewModel>();
                productDisplayViewModel.Setup(source);
                await _presenter.PresentDialogAsync(productDisplayViewModel);
            }
        }

        #endregion

        /// <summary>
        /// Gives 0 when the bundle, its ProductItem or its OrderNumber is missing; 0 makes
        /// GetSpecialTicketIdsFromWalletItem return an empty list, so such bundles never match in
        /// CheckForGattungsIdMatch.
        /// </summary>
        internal static long GetBundleTicketOrderNumber(BundleTicket bt) =>
            bt?.ProductItem == null || !bt.ProductItem.OrderNumber.HasValue ? 0 : bt.ProductItem.OrderNumber.Value;

        /// <summary>
        /// Selects the property builder in CreateNotification and the product mapping in
        /// OpenProduct.
        /// </summary>
        private enum NorraviaNotificationTicket
        {
            MonthTicket,
            EmployeeTicket,
            FlexTicket
        }

        /// <summary>
        /// Carries the values that differ between categories from the builders into
        /// CreateNotification.
        /// </summary>
        private class NorraviaNotificationProperties
        {
            public string Id { get; internal set; }
            public DateTime RemindDate { get; set; }
            public string NotificationTitle { get; set; }
            public string NotificationMessage { get; set; }
            public AsyncCommand ClickCommand { get; set; }
            public string ChannelId { get; set; }
            public string ChannelTitle { get; set; }
            public string ChannelMessage { get; set; }
        }
    }
}
