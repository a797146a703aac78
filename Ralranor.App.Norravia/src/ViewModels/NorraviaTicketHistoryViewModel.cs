/*
 * Extends the shared ticket history screen with a search mode, a purchase-date filter and invoice
 * export. The base DataHelper calls FilterHistory through AdditionalFilterFunc, which applies the
 * search text and the chosen date range together. In search mode with blank text, incoming data
 * source updates are swapped for a list of last searches. That list is loaded when presentation
 * completes and grows when a ticket is selected or the screen is dismissed. Export gathers ticket
 * models from the visible list, or from the snapshot taken on entering search mode, and opens the
 * merged invoice PDF in a dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.Api.Core.Extensions;
using Ralranor.App.Norravia.Commands;
using Ralranor.App.Norravia.Models;
using Ralranor.App.Norravia.Utilities;
using Ralranor.App.Common;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.Tickets.TicketHistory;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.ViewModels.Pdf;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.TicketingApp.ProductService;
using Text = Ralranor.App.Module.Ticketing.Text;

namespace Ralranor.App.Norravia.ViewModels
{
	public class NorraviaTicketHistoryViewModel: TicketHistoryViewModel, INorraviaTicketHistoryViewModel
	{
		private readonly ITimeService _timeService;
		private readonly NorraviaTicketHistoryLastSearchesHelper _lastSearchesHelper;
		/// <summary>
		/// Snapshot of the shown tickets, taken when search mode starts with blank text. It stays
		/// null until then, and export and the last-searches helper read it.
		/// </summary>
		private List<TicketHistoryModel> _currentTicketHistoryList;
		/// <summary>
		/// Belongs to the latest filter run; ApplyFilter cancels it before starting a new run.
		/// </summary>
		private CancellationTokenSource _lastFilterCmdTokenSource;
		/// <summary>
		/// Kept in a field so that dismissing the screen can cancel an invoice download still in
		/// progress.
		/// </summary>
		private DownloadInvoiceCommand _downloadInvoiceCommand;
		
		/// <summary>
		/// Raised by UpdateDatasourceEvent in place of applying the update, so the last searches
		/// list is shown instead.
		/// </summary>
		private event EventHandler SearchEmptied;
		


		public NorraviaTicketHistoryViewModel(ICoreApp coreApp, ITicketingServiceApp ticketingServiceApp,
			 ITicketHistoryUpdater ticketHistoryUpdater, ITimeService timeService, IKeyValueDatabase keyValueDatabase, ITicketItemHelper ticketItemHelper) : base(coreApp, ticketingServiceApp, ticketHistoryUpdater)
		{
			_timeService = timeService;


			// The helper gets a callback that writes SearchText, so it can put a stored search
			// back into the field.
			_lastSearchesHelper = new NorraviaTicketHistoryLastSearchesHelper(keyValueDatabase, s => SearchText = s);
			// Assigned in the constructor, so filter runs apply FilterHistory and build group
			// headers through GetGroupedHeaderItem.
			DataHelper.AdditionalFilterFunc = FilterHistory;
			DataHelper.GetGroupedHeaderItemFunc = GetGroupedHeaderItem;

			SearchEmptied += (sender, e) =>
			{
				ShowLastSearches();
			};
			
			TopRightButtonCommand = new ActionCommand(this, () =>
			{
				if (!string.IsNullOrWhiteSpace(SearchText))
				{
					SearchText = "";
				}
			});

			// Runs only when search mode is off. With blank text it saves the tickets first,
			// because ShowLastSearches then replaces the visible list with non-ticket items. With
			// text already present it searches right away.
			StartSearchCommand = new ActionCommand(this, () =>
			{
				if (!IsSearchModeActive)
				{
					IsSearchModeActive = true;
					if (string.IsNullOrWhiteSpace(SearchText))
					{
						_currentTicketHistoryList = GetTicketHistoryModelsFromVisibleDataSource();
						ShowLastSearches();
					}
					else
					{
						SearchCommand.Execute();
					}
				}
			});

			// Re-filters only when text is present, cancelling the previous search token first.
			// With blank text, leaving search mode starts no new filter run.
			EndSearchCommand = new AsyncCommand(async() =>
			{
				IsSearchModeActive = false;
				if (!string.IsNullOrWhiteSpace(SearchText))
				{
					_lastSearchCmdTokenSource?.Cancel();
					_lastSearchCmdTokenSource = new CancellationTokenSource();
					await DataHelper.FilterDatasource(this._lastSearchCmdTokenSource.Token);
				}
			});

			FilterCommand = new TicketHistoryFilterCommand(CoreApp, ApplyFilter);
			ExportCommand = new AsyncCommand(async () =>
			{
				// In search mode the visible list may hold last-search entries, so the snapshot is
				// used instead. A null snapshot becomes an empty list.
				var ticketHistoryModels = (IsSearchModeActive
					? _currentTicketHistoryList
					: GetTicketHistoryModelsFromVisibleDataSource()) ?? new List<TicketHistoryModel>(0);
				
				var validTickets = ticketHistoryModels?
					.Where(t => ticketItemHelper.HasInvoiceButton(t.WalletItem) && !t.WalletItem.IsCancelled).ToList();
				
				// If no ticket is uncancelled and has an invoice button, nothing is downloaded and
				// no dialog opens.
				if (validTickets != null && validTickets.Any())
				{
					// Several tickets from one order give a single id; for example, three tickets
					// sharing one order number become one invoice id.
					var invoiceIds = validTickets.Select(item => item.WalletItem.OrderNumber).Distinct().ToList();
					_downloadInvoiceCommand = new DownloadInvoiceCommand(CoreApp, invoiceIds);
					
					await _downloadInvoiceCommand.Execute();
					// On a failed download no dialog is shown.
					if (_downloadInvoiceCommand.IsSuccessful)
					{
						var pdfViewModel = CoreApp.GetService<IPdfViewModel>();
						pdfViewModel.Bytes = _downloadInvoiceCommand.PdfData;
						pdfViewModel.PdfFileName = _downloadInvoiceCommand.PdfName;
						pdfViewModel.ShareButtonVisibility = VisibilityState.Visible;
						await Presenter.PresentDialogAsync(pdfViewModel);
					}
				}
			});
		}

		public ICommand StartSearchCommand { get; }

		public ICommand EndSearchCommand { get; }

		public ICommand ExportCommand { get; }

		public TicketHistoryFilterCommand FilterCommand { get; }
		public ITextResource ExportButtonText => Text.EXPORT;
		public ITextResource FilterButtonText => Text.FILTER;
		public IColor SearchImageColor => CommonColor.TicketHistoryItemHeader;
		public SimpleTextInputColorsModel SearchFieldColors => SimpleTextInputColorsModel.DEFAULT;
        public IImage FilterImage => CommonImageRessource.ICON_ARROW_DOWN;
		
		protected override async Task OnNotifyPresentationCompletedAsync()
		{
			// Stored searches are loaded before the base completion logic runs.
			await _lastSearchesHelper.LoadLastSearches();
			await base.OnNotifyPresentationCompletedAsync();
		}

		protected override Task<bool> OnNotifyDismissAsync()
		{
			// Not awaited, so dismissal is not delayed; errors go to CoreApp.AppLog.
			_lastSearchesHelper.AddItemToLastSearches(SearchText, _currentTicketHistoryList).DoNotWait(CoreApp.AppLog);
			_downloadInvoiceCommand?.Cancel();
			return base.OnNotifyDismissAsync();
		}

		protected override async Task RefreshHistory()
		{
			// Skips the refresh while one is showing as in progress. The date filter is reset
			// first so the refreshed list isn't narrowed by the old range.
			if (IsRefreshAvailable && IsRefreshInProgress != VisibilityState.Visible)
			{
				FilterCommand.ResetFilter();
				await base.RefreshHistory();
			}
		}
		
        protected override void UpdateDatasourceEvent(object sender, List<MenuItem> newItems)
        {
            // Blank text in search mode shows last searches instead of the new items.
            if (string.IsNullOrWhiteSpace(SearchText) && IsSearchModeActive)
            {
                SearchEmptied?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                base.UpdateDatasourceEvent(sender, newItems);
            }
        }

        protected override async Task SelectHistoryItem(params object[] paramsArray)
        {
			// Only ticket selections record the current search; other items go straight to the
			// base handler.
			if (paramsArray.FirstOrDefault() is TicketHistoryModel)
			{
				await _lastSearchesHelper.AddItemToLastSearches(SearchText, _currentTicketHistoryList);
			}
			await base.SelectHistoryItem(paramsArray);
		}

        private Task<IDictionary<DateTime,IList<TicketHistoryModel>>> FilterHistory(
            IDictionary<DateTime, IList<TicketHistoryModel>> listToFilter, CancellationToken ct)
        {
            // A cancelled run returns its input unfiltered.
            if (ct.IsCancellationRequested)
            {
                return Task.FromResult(listToFilter);
            }
            var filter = GetHistoryItemsFilterForCurrentFilterType();
            var lowerCaseSearchPattern = SearchText?.ToLowerInvariant();
                 
            IDictionary<DateTime,IList<TicketHistoryModel>> filteredTicketHistoryList = new Dictionary<DateTime,IList<TicketHistoryModel>>();
            foreach (var ticket in listToFilter)
            {
                // Keeps items that pass the date filter (null lets all pass) and whose
                // SearchString contains the text case-insensitively; for example, "Bus" matches
                // "City bus pass". Each day's list is sorted by title, and days with no match stay
                // as empty lists.
                filteredTicketHistoryList[ticket.Key] = ticket.Value.Where(item => filter?.Invoke(item) ?? true)
                    .Where(s =>
                        !string.IsNullOrEmpty(SearchText) ? s.SearchString.ToLowerInvariant().Contains(lowerCaseSearchPattern) : true)
                    .OrderBy(s => s.Title).ToList();
            }

            return Task.FromResult(filteredTicketHistoryList);
        }

        private TicketHistoryGroupHeaderItem GetGroupedHeaderItem(string text)
        {
            return new TicketHistoryGroupHeaderItem(CoreApp)
            {
                Title = text
            };
        }

		private async Task ApplyFilter()
		{
			// Cancels pending base work and the previous filter run, so the latest filter choice
			// is the one that completes.
			DataHelper.CancelAll();
			_lastFilterCmdTokenSource?.Cancel();
			_lastFilterCmdTokenSource = new CancellationTokenSource();
			await DataHelper.FilterDatasource(_lastFilterCmdTokenSource.Token);
		}

		private Func<TicketHistoryModel, bool> GetHistoryItemsFilterForCurrentFilterType()
		{
			DateTime? rangeStart = null;
			DateTime? rangeEnd = null;
			
			// Ranges are based on server time, not the device clock.
			var now = _timeService.CurrentServerTime;
			switch (FilterCommand.CurrentFilterType)
			{
				case FilterType.AllTime:
					rangeStart = null;
					rangeEnd = null;
					break;
				case FilterType.CurrentMonth:
					rangeStart = new DateTime(now.Year, now.Month, 1, 0, 0, 0);
					// The range runs from the first of the month to its last day at 23:59:59. For
					// example, in February of a leap year: the 1st at 00:00:00 → AddMonths(1)
					// gives March 1st → minus one day and plus 23:59:59 gives the 29th at
					// 23:59:59.
					rangeEnd = rangeStart.Value.AddMonths(1).AddDays(-1).AddHours(23).AddMinutes(59).AddSeconds(59);
				break;
				case FilterType.LastMonth:
					// Run in January, this yields December of the previous year.
					var lastMonth = now.AddMonths(-1);
					rangeStart = new DateTime(lastMonth.Year, lastMonth.Month, 1, 0, 0, 0);
					rangeEnd = rangeStart.Value.AddMonths(1).AddDays(-1).AddHours(23).AddMinutes(59).AddSeconds(59);
				break;
				case FilterType.ThisYear:
					rangeStart = new DateTime(now.Year, 1, 1,0, 0, 0);
					rangeEnd = rangeStart.Value.AddMonths(12).AddDays(-1).AddHours(23).AddMinutes(59).AddSeconds(59);
				break;
				case FilterType.CustomTimeRange:
					// Both ends are required, or no date filtering happens. The time of day is
					// dropped, so the start day counts from midnight and the end day through
					// 23:59:59.
					if ( FilterCommand.CustomTimeRangeStart.HasValue && FilterCommand.CustomTimeRangeEnd.HasValue)
					{
						rangeStart = new DateTime(FilterCommand.CustomTimeRangeStart.Value.Year , FilterCommand.CustomTimeRangeStart.Value.Month,  FilterCommand.CustomTimeRangeStart.Value.Day, 0, 0, 0);
						rangeEnd = new DateTime(FilterCommand.CustomTimeRangeEnd.Value.Year, FilterCommand.CustomTimeRangeEnd.Value.Month, FilterCommand.CustomTimeRangeEnd.Value.Day, 23, 59, 59);
					}
					else
					{
						rangeStart = null;
						rangeEnd = null;
					}
				break;
			}

			// Returning null means "no date filter", and FilterHistory treats null as pass-all.
			if (!rangeStart.HasValue && !rangeEnd.HasValue)
			{
				return null;
			}
			return (ticketHistoryModel) => ticketHistoryModel.PurchaseDate >= rangeStart && ticketHistoryModel.PurchaseDate <= rangeEnd;
		}

		private void ShowLastSearches()
		{
			var searchHistoryModelList = new List<MenuItem>();
			// A header, a spacer, the stored searches and a closing spacer replace the whole
			// visible list.
			searchHistoryModelList.Add(new StyledHeaderMenuItem() { Title = GetResString(Text.LAST_SEARCH), TextSize = 18f });
			searchHistoryModelList.Add(new StyledPlaceholderMenuItem(CoreApp));
			searchHistoryModelList.AddRange(_lastSearchesHelper.LastSearches);
			searchHistoryModelList.Add(new StyledPlaceholderMenuItem(CoreApp));
			ObservableMenuItemList.ReplaceAll(searchHistoryModelList);
		}

		/// <summary>
		/// Headers and placeholders are dropped. If the list itself is null, an empty list is
		/// returned.
		/// </summary>
		private List<TicketHistoryModel> GetTicketHistoryModelsFromVisibleDataSource() => ObservableMenuItemList?.Where(item => item is TicketHistoryModel)?.Cast<TicketHistoryModel>()?.ToList()
			?? new List<TicketHistoryModel>();
	}

}
