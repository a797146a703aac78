/*
 * Builds and shows a date-filter picker for ticket history, and keeps the chosen filter between
 * openings of the dialog. Executing the command runs either a supplied function or
 * DefaultExecuteTask. DefaultExecuteTask builds five filter items from the current state, wraps
 * them in a list-selection dialog view model and presents it. Tapping a preset item, or pressing
 * the custom range item's Done button, updates CurrentFilterType or the custom dates before
 * awaiting the optional apply callback and dismissing the dialog. The callback can therefore read
 * the filter state that was just stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Norravia.Models;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.UITest.Shared;
using ITimeService = Ralranor.App.Core.Contracts.ITimeService;

namespace Ralranor.App.Norravia.Commands
{
    public class TicketHistoryFilterCommand : AsyncCommand
    {
        /// <summary>
        /// Wraps whichever function the command runs; the command and parameter arguments it
        /// receives are never passed on.
        /// </summary>
        private readonly Func<ICommand, object[], Task> _executeFunc;
        /// <summary>
        /// Optional callback awaited after a filter choice is committed; when null, a choice only
        /// closes the dialog.
        /// </summary>
        private readonly Func<Task> _applyFilterFunc;
        private readonly ITimeAndDatePickerService _datePickerService;
        private readonly ITimeService _timeService;
        private readonly IResourcesCacheService _resourcesCacheService;
        private readonly ICoreApp _coreApp;


        /// <summary>
        /// The same func is handed to the base command and wrapped here. When it is null,
        /// DefaultExecuteTask becomes the action, so a plain construction opens the filter dialog.
        /// The filter starts as AllTime with no custom range.
        /// </summary>
        public TicketHistoryFilterCommand(ICoreApp coreApp, Func<Task> applyFilterFunc, Func<Task> func = null) : base(func)
        {
            _coreApp = coreApp;
            var funcToExecute = func ?? DefaultExecuteTask;
            
            _executeFunc = (cmd, parameters) =>
            {
                return funcToExecute();
            };
            
            _applyFilterFunc = applyFilterFunc;
            _datePickerService = coreApp.GetService<ITimeAndDatePickerService>();
            _timeService = coreApp.GetService<ITimeService>();
            _resourcesCacheService = coreApp.GetService<IResourcesCacheService>();

            Presenter = coreApp.GetService<IPresenter>();

            CurrentFilterType = FilterType.AllTime;
        }

        private string GetResString(ITextResource resEnum)
        {
            return _resourcesCacheService.GetResString(resEnum);
        }

        /// <summary>
        /// Changed as soon as an item is tapped in the dialog. ResetFilter and collapsing the
        /// custom range input set it back to AllTime.
        /// </summary>
        public FilterType CurrentFilterType { get; private set; }

        /// <summary>
        /// Null until the dialog is first built; after that both dates hold the custom range item's
        /// dates, so the range survives reopening the dialog.
        /// </summary>
        public DateTime? CustomTimeRangeStart { get; private set; }

        public DateTime? CustomTimeRangeEnd { get; private set; }

        /// <summary>
        /// After a reset the next dialog build reseeds the custom range from the new item's own
        /// initial dates.
        /// </summary>
        public void ResetFilter()
        {
            CurrentFilterType = FilterType.AllTime;
            CustomTimeRangeStart = null;
            CustomTimeRangeEnd = null;
        }
        
        private IPresenter Presenter { get; }


        /// <summary>
        /// The view model is built before the Done command so that the command's closure can
        /// dismiss that same dialog. Done copies the item's current dates into the custom range
        /// properties, awaits the apply callback and then dismisses the dialog.
        /// </summary>
        public async Task DefaultExecuteTask()
        {
                    var dataSource = GetDataSource();
                    var lisSelectionVm = GetListSelectionVm(dataSource);
                    var customFilterItem = dataSource.FirstOrDefault(item => item.Type == FilterType.CustomTimeRange);
                    if (customFilterItem != null)
                    {
                        customFilterItem.DoneButtonCommand = new AsyncCommand(async () =>
                        {
                            CustomTimeRangeStart = customFilterItem.StartDate;
                            CustomTimeRangeEnd = customFilterItem.EndDate;

                            if (_applyFilterFunc != null)
                            {
                                await _applyFilterFunc();
                            }

                            await Presenter.DismissDialogAsync(lisSelectionVm);
                        });
                    }

                    await Presenter.PresentDialogAsync(lisSelectionVm);
        }

        /// <summary>
        /// Ignores the parameters and returns the stored function's task.
        /// </summary>
        protected override Task OnExecute(params object[] parameters)
        {
            if (_executeFunc == null)
            {
                return Task.FromResult(true);
            }

            return _executeFunc(this, parameters);
        }

        /// <summary>
        /// Fresh items are created on every call, in a fixed order: all time, this month, last
        /// month, this year, custom range. Only the item whose type matches CurrentFilterType ends
        /// up marked active.
        /// </summary>
        private InMemoryDataSource<TicketHistoryFilterModel> GetDataSource()
        {
            var dataSource = new List<TicketHistoryFilterModel>();

            var allTimeItem = new TicketHistoryFilterModel(FilterType.AllTime,
                _datePickerService, _timeService)
            {
                Title = GetResString(Text.ALL_TIME),
                IsActivatedFilter = false,
                ShowDivider = true
            };
            var currentMonthItem = new TicketHistoryFilterModel(FilterType.CurrentMonth,
                _datePickerService, _timeService)
            {
                Title = GetResString(Text.THIS_MONTH),
                IsActivatedFilter = false,
                ShowDivider = true
            };
            var lastMonthItem = new TicketHistoryFilterModel(FilterType.LastMonth,
                _datePickerService, _timeService)
            {
                Title = GetResString(Text.LAST_MONTH),
                IsActivatedFilter = false,
                ShowDivider = true
            };
            var currentYearItem = new TicketHistoryFilterModel(FilterType.ThisYear, 
                _datePickerService, _timeService)
            {
                Title = GetResString(Text.THIS_YEAR),
                IsActivatedFilter = false,
                ShowDivider = true
            };
            var customTimeRangeItem = new TicketHistoryFilterModel(FilterType.CustomTimeRange,
                _datePickerService, _timeService)
            {
                Title =  GetResString(Text.CUSTOM_RANGE),
                IsActivatedFilter = false,
                ShowDivider = true
            };

            dataSource.Add(allTimeItem);
            dataSource.Add(currentMonthItem);
            dataSource.Add(lastMonthItem);
            dataSource.Add(currentYearItem);
            dataSource.Add(customTimeRangeItem);
            
            // Stored dates are restored only when both are set. Otherwise the item's initial dates
            // are copied back, so both properties are non-null after the first build.
            if (CustomTimeRangeStart != null && CustomTimeRangeEnd != null)
            {
                customTimeRangeItem.StartDate = CustomTimeRangeStart.Value;
                customTimeRangeItem.EndDate = CustomTimeRangeEnd.Value;
            }
            else
            {
                CustomTimeRangeStart = customTimeRangeItem.StartDate;
                CustomTimeRangeEnd = customTimeRangeItem.EndDate;
            }

            // When the custom range is the current filter, reopening shows its date input already
            // expanded, so the first tap on that item collapses it.
            if (CurrentFilterType == FilterType.CustomTimeRange)
            {
                customTimeRangeItem.CustomRangeInputVisibility = VisibilityState.Visible;
            }

            var defaultFilter = (dataSource.FirstOrDefault(f => f.Type == CurrentFilterType));
            if (defaultFilter != null)
            {
                defaultFilter.IsActivatedFilter = true;    
            }
            
            return new InMemoryDataSource<TicketHistoryFilterModel>(dataSource);
        }

        /// <summary>
        /// Gets the dialog view model from the service container and fills in its items, title,
        /// automation id and tap handler.
        /// </summary>
        private IListSelectionDialogViewModel GetListSelectionVm(
            InMemoryDataSource<TicketHistoryFilterModel> datasource)
        {
            var listSelectionViewModel = _coreApp.GetService<IListSelectionDialogViewModel>();
            listSelectionViewModel.Items = datasource;
            listSelectionViewModel.TestAutomationId = UITestAutomation.SelectTicketHistoryFilterView.View;
            listSelectionViewModel.Title = GetResString(Text.FILTER_BY_DATE);
            // Tap handler. Selections that are not filter items are ignored.
            listSelectionViewModel.SelectItemCommand = new AsyncCommand(async (sender, e) =>
            {
                var selection = e.FirstOrDefault();
                if (!(selection is TicketHistoryFilterModel ticketHistoryFilterModel))
                {
                    return;
                }

                // Clears the previously active mark first so that only one item stays marked.
                listSelectionViewModel.Items.OfType<TicketHistoryFilterModel>()
                    .FirstOrDefault(f => f.IsActivatedFilter)
                    .IsActivatedFilter = false;

                // Records the tapped type before the custom-range branch, which may reset it to
                // AllTime.
                CurrentFilterType = ticketHistoryFilterModel.Type;

                // Tapping the custom range item toggles its date input. From hidden, the input
                // becomes Visible and the item active, and the handler returns with the dialog
                // still open so Done can commit. From visible, the input becomes Hidden and the
                // item inactive, AllTime is marked active again and becomes the current filter,
                // and the dialog is then dismissed.
                if (ticketHistoryFilterModel.Type == FilterType.CustomTimeRange)
                {
                    ticketHistoryFilterModel.CustomRangeInputVisibility =
                        ticketHistoryFilterModel.CustomRangeInputVisibility == VisibilityState.Visible
                            ? VisibilityState.Hidden
                            : VisibilityState.Visible;
                    ticketHistoryFilterModel.IsActivatedFilter =
                        ticketHistoryFilterModel.CustomRangeInputVisibility != VisibilityState.Hidden;

                    if (ticketHistoryFilterModel.CustomRangeInputVisibility != VisibilityState.Hidden)
                    {
                        return;
                    }

                    listSelectionViewModel.Items.OfType<TicketHistoryFilterModel>()
                        .FirstOrDefault(f => f.Type == FilterType.AllTime)
                        .IsActivatedFilter = true;
                    
                    CurrentFilterType = FilterType.AllTime;
                }
                else
                {
                    // Preset items are committed right away: marked active, callback awaited,
                    // dialog dismissed below.
                    ticketHistoryFilterModel.IsActivatedFilter = true;
                    if (_applyFilterFunc != null)
                    {
                        await _applyFilterFunc();
                    }
                }


                await Presenter.DismissDialogAsync(listSelectionViewModel);
            });

            return listSelectionViewModel;
        }
    }
}
