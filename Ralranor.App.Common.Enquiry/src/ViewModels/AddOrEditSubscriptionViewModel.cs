/*
 * Drives a dialog that creates or edits a recurring delay alert for one connection. One of the two
 * Setup overloads must run first. Each fills the fields from its source, builds the save button,
 * then calls CreateCommands and CreateMenuItems, whose rows read those fields. The lead-time and
 * notification rows open a list dialog through EditCommand, and the choice is written back into
 * the fields and the row subtitles. MultipleChoiceSelectCommand toggles weekday rows and keeps the
 * save button enabled only while at least one day is on. Saving builds a
 * ConnectionSubscriptionModel from the fields and the selected weekday rows, hands it to the
 * subscription service and closes the dialog.
 */
using Ralranor.App.Common.Enquiry.Contracts;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing;
using System;
using System.Collections.Generic;
using System.Linq;
using Ralranor.App.Common.Enquiry.Models;
using Ralranor.App.Common.Theme;
using Ralranor.App.UITest.Shared;

namespace Ralranor.App.Common.Enquiry.ViewModels
{
    public class AddOrEditSubscriptionViewModel : MenuViewModel, IAddOrEditSubscriptionViewModel
    {
        /// <summary>
        /// Starting notification threshold for a new alert. It is also the smallest entry in the
        /// notification choice list that EditCommand builds.
        /// </summary>
        public const int DefaultMinimumDelayBeforeReceivingNotification = 5;
        /// <summary>
        /// Starting lead time for a new alert. It is also the first of the lead-time choices 15,
        /// 30, and so on up to 120 that EditCommand builds.
        /// </summary>
        public const int DefaultCheckInMinutesbeforeDepature = 15;
        /// <summary>
        /// Largest lead time offered. The choice list climbs to this value from 15 in steps of 15
        /// minutes.
        /// </summary>
        public const int MaximumCheckInMinutesbeforeDepature = 120;

        /// <summary>
        /// Receives the finished ConnectionSubscriptionModel when the save button of either Setup
        /// runs.
        /// </summary>
        private readonly IConnectionSubscriptionService _subscriptionService;

        /// <summary>
        /// Shown as the subtitles of the From, To and At rows. Setup sets them once and nothing in
        /// the dialog changes them.
        /// </summary>
        private string _startString;
        private string _destinationString;
        private string _departureTime;
        /// <summary>
        /// Current lead time and delay threshold in minutes. Setup seeds them, the list selection
        /// in EditCommand overwrites them, and saving reads them.
        /// </summary>
        private int _checkInMinutesBeforeDeparture;
        private int _minimumMinutesDelay;
        /// <summary>
        /// Only decides which weekday rows start selected in CreateMenuItems. Saving reads the
        /// IsSelected flags of _weekDayItems instead, so later toggles never show up here.
        /// </summary>
        private List<DayOfWeek> _selectedWeekDays;
        /// <summary>
        /// Kept as fields so the list-selection callback can change their subtitles in place
        /// without rebuilding the menu.
        /// </summary>
        private DescriptionMenuItem _leadTimeItem;
        private DescriptionMenuItem _notificationItem;
        /// <summary>
        /// The seven weekday rows, Monday first. Both save commands and the repetition row's data
        /// source share this one list.
        /// </summary>
        private List<MenuItem> _weekDayItems;
        private MultipleChoiceMenuItem _repetitionItem;
        /// <summary>
        /// Setup creates it before CreateMenuItems, which places it as the last row. It must also
        /// exist before any weekday toggle, because the toggle sets its IsEnabled.
        /// </summary>
        private StyledButtonMenuItem _addAlertButton;

        /// <summary>
        /// EditCommand tells the two editable rows apart by these TestAutomationId values. Any
        /// editable row that lacks the lead-time id is treated as the notification row.
        /// </summary>
        const string LeadTimeDescriptionMenuItemId = "LeadTimeSubscriptionMenuItem";
        const string NotificationDescriptionMenuItemId = "NotificationSubscriptionMenuItem";

        public ICommand MultipleChoiceSelectCommand { get; private set; }
        public ICommand EditCommand { get; private set; }

        public AddOrEditSubscriptionViewModel(ICoreApp coreApp, IConnectionSubscriptionService connectionSubscriptionService) : base(coreApp)
        {
            this._subscriptionService = connectionSubscriptionService;
        }

        /// <summary>
        /// Edit path: the texts, lead time, delay threshold and weekdays come from the existing
        /// subscription instead of defaults, and both the title and the button read as an update.
        /// </summary>
        public void Setup(SubscriptionDisplayModel existingSubscription)
        {
            Title = GetResString(Text.UPDATE_ALERT);
            _startString = existingSubscription.Start;
            _destinationString = existingSubscription.Destination;
            _departureTime = existingSubscription.DepartureTime;
            
            _checkInMinutesBeforeDeparture = existingSubscription.Subscription.CheckBeforeDepartureInMinutes;
            _minimumMinutesDelay = existingSubscription.Subscription.NotifyWhenMiniumDelayInMinutes;
            _selectedWeekDays = existingSubscription.Subscription.WeekDays;

            _addAlertButton = new StyledButtonMenuItem(CoreApp) { Title = GetResString(Text.UPDATE_ALERT), CenterTitle = true };
            _addAlertButton.ButtonCommand = new AsyncCommand(async () => {
                // Combines the existing subscription with the current minute fields and the days
                // whose rows are selected, in row order from Monday to Sunday.
                var connectionSubscriptionModel = new ConnectionSubscriptionModel(existingSubscription, _checkInMinutesBeforeDeparture, _minimumMinutesDelay, _weekDayItems.OfType<DayOfWeekMultipleChoiceItem>().Where(
                                    menuItem => menuItem.IsSelected)
                                    .Select(wd => wd.DayOfWeek).ToList());

                // The service call is awaited before the dialog closes, so if it throws, the
                // dismiss below is never reached.
                await _subscriptionService.AddSubscription(connectionSubscriptionModel);
                await Presenter.DismissDialogAsync(this);
            });

            // Order matters: the commands and rows refer to _addAlertButton, and CreateMenuItems
            // reads the fields set above.
            CreateCommands();
            CreateMenuItems();
        }

        /// <summary>
        /// Add path: start, destination and time come from the connection, the lead time and delay
        /// start at 15 and 5 minutes, and the alert repeats Monday to Friday.
        /// </summary>
        public void Setup(ConnectionModel connection)
        {
            Title = GetResString(Text.ADD_ALERT);
            _startString = connection.StartString;
            _destinationString = connection.DestinationString;
            _departureTime = connection.DepartureTime;

            _checkInMinutesBeforeDeparture = DefaultCheckInMinutesbeforeDepature;
            _minimumMinutesDelay = DefaultMinimumDelayBeforeReceivingNotification;
            _selectedWeekDays = new List<DayOfWeek>() { DayOfWeek.Monday, DayOfWeek.Tuesday, DayOfWeek.Wednesday, DayOfWeek.Thursday, DayOfWeek.Friday };

            _addAlertButton = new StyledButtonMenuItem(CoreApp) { Title = GetResString(Text.ADD_ALERT), CenterTitle = true };

            _addAlertButton.ButtonCommand = new AsyncCommand(async () =>
            {
                // The weekday toggle clears IsEnabled when no day is selected. In that state,
                // pressing the button saves nothing and the dialog stays open.
                if (_addAlertButton.IsEnabled)
                {
                    // Builds the model the same way as the edit path, but from the connection
                    // rather than from an existing subscription.
                    var connectionSubscriptionModel = new ConnectionSubscriptionModel(connection, _checkInMinutesBeforeDeparture, _minimumMinutesDelay, _weekDayItems.OfType<DayOfWeekMultipleChoiceItem>().Where(
                                    menuItem => menuItem.IsSelected)
                                    .Select(wd => wd.DayOfWeek).ToList());
                    await _subscriptionService.AddSubscription(connectionSubscriptionModel);
                    await Presenter.DismissDialogAsync(this);
                }
            });

            CreateCommands();
            CreateMenuItems();
        }

        /// <summary>
        /// The lambdas read _repetitionItem, _addAlertButton and the item fields only when they
        /// run, so CreateMenuItems can create those afterwards.
        /// </summary>
        void CreateCommands()
        {
            BackImage = Ralranor.App.Common.Theme.CommonImageRessource.ICON_NAV_BACK;
            
            BackCommand = new AsyncCommand(async () =>
            {
                await Presenter.DismissDialogAsync(this);
            });

            // The parameter is the tapped weekday row; any other type is ignored. Example: with
            // only Monday selected, tapping Monday deselects it, no row is left selected and the
            // button is disabled. Tapping any day again re-enables it.
            MultipleChoiceSelectCommand = new ActionCommand((c, parameter) =>
            {
                if (parameter.FirstOrDefault() is DayOfWeekMultipleChoiceItem selectedMenuItem)
                {
                    selectedMenuItem.IsSelected = !selectedMenuItem.IsSelected;
                    var dayOfWeekMenuItems = _repetitionItem.MultipleChoiceItems.OfType<DayOfWeekMultipleChoiceItem>();
                    if (dayOfWeekMenuItems != null)
                    {
                        _addAlertButton.IsEnabled = dayOfWeekMenuItems.Any(menuItem => menuItem.IsSelected);
                    }
                }
            });

            EditCommand = new AsyncCommand(async (c, parameter) =>
              {
                  var item = parameter.FirstOrDefault();
                  // Only rows with a visible edit icon react. In CreateMenuItems those are the
                  // lead-time and notification rows, so taps on From, To and At do nothing.
                  if (item is DescriptionMenuItem descriptionMenuItem && descriptionMenuItem.EditImageVisibility == VisibilityState.Visible)
                  {
                      // The choices become strings because the list dialog takes an
                      // IDataSource<string>. The selection is parsed back into an int in the
                      // callback below.
                      var integerStringList = new List<string>();

                      if (descriptionMenuItem.TestAutomationId == LeadTimeDescriptionMenuItemId)
                      {
                          var checkBeforeDepatureInMintuesList = new List<int>() { DefaultCheckInMinutesbeforeDepature, 30, 45, 60, 75, 90, 105, MaximumCheckInMinutesbeforeDepature };

                          integerStringList.AddRange(checkBeforeDepatureInMintuesList.Select(integer => integer.ToString()));
                      }
                      else
                      {
                          var notifyWhenMiniumDelayInMinutesList = new List<int>() { DefaultMinimumDelayBeforeReceivingNotification, 10, 15, 20, 25, 30 };

                          integerStringList.AddRange(notifyWhenMiniumDelayInMinutesList.Select(integer => integer.ToString()));
                      }

                      IDataSource<string> integerDataSource = new InMemoryDataSource<string>(integerStringList);
                      IListSelectionDialogViewModel listSelectionViewModel = CoreApp.GetService<IListSelectionDialogViewModel>();
                      listSelectionViewModel.Items = integerDataSource;
                      listSelectionViewModel.TestAutomationId = UITestAutomation.SubscriptionListSelectionView.View;

                      if (descriptionMenuItem.TestAutomationId == LeadTimeDescriptionMenuItemId)
                      {
                          listSelectionViewModel.Title = GetResString(Text.MINUTES_BEFORE_CHECKING_FOR_DELAY);
                      }
                      else
                      {
                          listSelectionViewModel.Title = GetResString(Text.MINIMUM_DELAY_FOR_NOTIFICATION);
                      }

                      // Runs when the user picks an entry. A non-string or unparsable value leaves
                      // the fields and subtitles unchanged, but the list dialog is dismissed in
                      // every case.
                      listSelectionViewModel.SelectItemCommand = new AsyncCommand(async (selectiItemCmmand, selectItemParameter) =>
                      {
                          if (selectItemParameter.FirstOrDefault() is string selectedIntegerString)
                          {
                              if (int.TryParse(selectedIntegerString, out int selectedInteger))
                              {
                                  if (descriptionMenuItem.TestAutomationId == LeadTimeDescriptionMenuItemId)
                                  {
                                      _checkInMinutesBeforeDeparture = selectedInteger;
                                      // Example: picking "45" sets the lead time to 45 and formats
                                      // it into the row's subtitle with the localized
                                      // minutes-before-departure pattern.
                                      _leadTimeItem.SubTitle = string.Format(GetResString(Text.MINUTES_BEFORE_DEPARTURE_FORMAT), _checkInMinutesBeforeDeparture);
                                  }
                                  else
                                  {
                                      _minimumMinutesDelay = selectedInteger;
                                      _notificationItem.SubTitle = string.Format(GetResString(Text.MINIMUM_MINUTES_DELAY_BEFORE_NOTIFICATION_FORMAT), _minimumMinutesDelay);
                                  }
                              }
                          }
                          await Presenter.DismissDialogAsync(listSelectionViewModel);
                      });
                      await Presenter.PresentDialogAsync(listSelectionViewModel);
                  }
              });
        }

        /// <summary>
        /// Rebuilds every row from the current fields. The weekdays in _selectedWeekDays start
        /// selected, Monday to Friday for a new alert, so the button begins enabled.
        /// </summary>
        void CreateMenuItems()
        {
            var startMenuItem = new DescriptionMenuItem(null) { Title = GetResString(Text.FROM), SubTitle = _startString };
            var destinationMenuItem = new DescriptionMenuItem(null) { Title = GetResString(Text.TO), SubTitle = _destinationString };
            var departureMenuItem = new DescriptionMenuItem(null) { Title = GetResString(Text.AT), SubTitle = _departureTime };
            // EditCommand branches on the TestAutomationId set here. The visible edit image is
            // what makes the row respond to EditCommand at all.
            _leadTimeItem = new DescriptionMenuItem(null) { TestAutomationId = LeadTimeDescriptionMenuItemId, Title = GetResString(Text.LEAD_TIME), SubTitle = string.Format(GetResString(Text.MINUTES_BEFORE_DEPARTURE_FORMAT), _checkInMinutesBeforeDeparture), EditImage = CommonImageRessource.ICON_NAV_EDIT, EditImageVisibility = VisibilityState.Visible };
            _notificationItem = new DescriptionMenuItem(null) { TestAutomationId = NotificationDescriptionMenuItemId, Title = GetResString(Text.NOTIFICATION), SubTitle = string.Format(GetResString(Text.MINIMUM_MINUTES_DELAY_BEFORE_NOTIFICATION_FORMAT), _minimumMinutesDelay), EditImage = CommonImageRessource.ICON_NAV_EDIT, EditImageVisibility = VisibilityState.Visible };
            // Each weekday row starts selected exactly when _selectedWeekDays contains that day.
            var mondayMenuItem = new DayOfWeekMultipleChoiceItem(CoreApp, DayOfWeek.Monday, _selectedWeekDays.Contains(DayOfWeek.Monday)) { Title = GetResString(Text.MONDAY) };
            var tuesdayMenuItem = new DayOfWeekMultipleChoiceItem(CoreApp, DayOfWeek.Tuesday, _selectedWeekDays.Contains(DayOfWeek.Tuesday)) { Title = GetResString(Text.TUESDAY) };
            var wednesdayMenuItem = new DayOfWeekMultipleChoiceItem(CoreApp, DayOfWeek.Wednesday, _selectedWeekDays.Contains(DayOfWeek.Wednesday)) { Title = GetResString(Text.WEDNESDAY) };
            var thurdaysMenuItem = new DayOfWeekMultipleChoiceItem(CoreApp, DayOfWeek.Thursday, _selectedWeekDays.Contains(DayOfWeek.Thursday)) { Title = GetResString(Text.THURSDAY) };
            var fridayMenuItem = new DayOfWeekMultipleChoiceItem(CoreApp, DayOfWeek.Friday, _selectedWeekDays.Contains(DayOfWeek.Friday)) { Title = GetResString(Text.FRIDAY) };
            var saturdayMenuItem = new DayOfWeekMultipleChoiceItem(CoreApp, DayOfWeek.Saturday, _selectedWeekDays.Contains(DayOfWeek.Saturday)) { Title = GetResString(Text.SATURDAY) };
            var sundayMenuItem = new DayOfWeekMultipleChoiceItem(CoreApp, DayOfWeek.Sunday, _selectedWeekDays.Contains(DayOfWeek.Sunday)) { Title = GetResString(Text.SUNDAY) };

            _weekDayItems = new List<MenuItem>()
                {
                    mondayMenuItem,
                    tuesdayMenuItem,
                    wednesdayMenuItem,
                    thurdaysMenuItem,
                    fridayMenuItem,
                    saturdayMenuItem,
                    sundayMenuItem
                };
            // The repetition row shows the same _weekDayItems list that the save commands read, so
            // a toggle made here is what gets saved.
            _repetitionItem = new MultipleChoiceMenuItem(null) { Title = GetResString(Text.REPETITION), MultipleChoiceItems = new InMemoryDataSource<MenuItem>(_weekDayItems) };

            // Rows appear in this order: From, To, At, lead time, notification, repetition, a
            // placeholder, then the save button.
            var newMenuItems = new List<MenuItem>() { startMenuItem, destinationMenuItem, departureMenuItem, _leadTimeItem, _notificationItem, _repetitionItem, new StyledPlaceholderMenuItem(CoreApp), _addAlertButton };
            MenuItems = new InMemoryDataSource<MenuItem>(newMenuItems);
        }
    }
}
