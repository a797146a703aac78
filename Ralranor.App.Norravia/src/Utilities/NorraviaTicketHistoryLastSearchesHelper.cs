/*
 * Keeps a most-recent-first list of past ticket-history searches, stored under one key in a
 * key-value store and mirrored as clickable text menu items in LastSearches. LoadLastSearches
 * reads the stored list and rebuilds the items. AddItemToLastSearches first turns the raw search
 * text into a concrete field value taken from the current history rows, moves or inserts that
 * value at the front, saves the whole list back and rebuilds the items. LastSearches is one list
 * instance for the object's lifetime; it is cleared and refilled in place rather than replaced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Models;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Norravia.Utilities
{
    public class NorraviaTicketHistoryLastSearchesHelper
    {
        /// <summary>
        /// Shared by load and add, so both read and write the same stored list.
        /// </summary>
        private const string LastSearchesTicketHistoryDbKey = "LastSearchesTicketHistory";

        private readonly IKeyValueDatabase _keyValueDatabase;
        private readonly Action<string> _lastSearchSelectAction;

        public List<MenuItem> LastSearches { get; } = new List<MenuItem>();

        public NorraviaTicketHistoryLastSearchesHelper(IKeyValueDatabase keyValueDatabase, Action<string> lastSearchSelectAction)
        {
            _keyValueDatabase = keyValueDatabase;
            _lastSearchSelectAction = lastSearchSelectAction;
        }

        public async Task LoadLastSearches()
        {
            // A missing stored value becomes an empty list, so LastSearches is cleared rather than
            // left holding older items.
            var loadedList = await _keyValueDatabase.GetValuesAsync<Models.TicketHistoryLastSearches>(LastSearchesTicketHistoryDbKey)
                             ?? new List<Models.TicketHistoryLastSearches>();
            UpdateLastSearchesList(loadedList);
        }

        public async Task AddItemToLastSearches(string currentSearchText, List<TicketHistoryModel> currentList)
        {
            var autoCompleteSearchString = CheckHistoryItemListForSearchStringMatches(currentList, currentSearchText);

            // An empty result means no field of any history row matched, so nothing is stored and
            // LastSearches is left as it was.
            if (!string.IsNullOrWhiteSpace(autoCompleteSearchString))
            {
                // Reads the store again instead of using LastSearches, because the menu items hold
                // only text while the stored model list is what gets written back.
                var lastSearches = await _keyValueDatabase.GetValuesAsync<Models.TicketHistoryLastSearches>(LastSearchesTicketHistoryDbKey) ?? new List<Models.TicketHistoryLastSearches>();

                // The comparison is exact and case-sensitive, and only the first equal entry is
                // removed. Removing it and then inserting at index 0 keeps each text once, e.g.
                // [B, A, C] plus A gives [A, B, C]. No size limit is applied here.
                var inList = lastSearches.FirstOrDefault(ls => ls.SearchText == autoCompleteSearchString);

                if (inList != null)
                {
                    lastSearches.Remove(inList);
                }

                lastSearches.Insert(0, new Models.TicketHistoryLastSearches
                {
                    SearchText = autoCompleteSearchString
                });

                await _keyValueDatabase.SetValuesAsync(LastSearchesTicketHistoryDbKey, lastSearches);

                UpdateLastSearchesList(lastSearches);
            }
        }

        private void UpdateLastSearchesList(List<Models.TicketHistoryLastSearches> newList)
        {
            // Keeps the stored order, so the newest search becomes the first menu item.
            var listMenuItemList = newList.Select(s => CreateTextMenuItem(s.SearchText)).ToList();

            LastSearches.Clear();
            LastSearches.AddRange(listMenuItemList);
        }

        /// <summary>
        /// Returns an empty string when the search text is blank, the list is null or empty, or no
        /// row matches.
        /// </summary>
        private string CheckHistoryItemListForSearchStringMatches(List<TicketHistoryModel> listToCheck, String searchString)
        {
            var returnResult = "";
            var matchFound = false;

            if (!string.IsNullOrWhiteSpace(searchString) && listToCheck != null && listToCheck.Any())
            {
                var lowerCaseSearchPattern = searchString.ToLowerInvariant();

                // Only rows whose SearchString contains the pattern, ignoring case, are probed
                // field by field below.
                var result = listToCheck
                    .Where(s =>
                        s.SearchString.ToLowerInvariant().Contains(lowerCaseSearchPattern))
                    .ToList();

                if (result.Count > 0)
                {
                    TicketHistoryModel matchingDataRow;
                    // Local helper shared by all probes. Once one probe finds a row, it sets
                    // matchFound, and every later call returns null, so the first matching field
                    // wins and later probes never overwrite returnResult.
                    TicketHistoryModel FirstOrDefaultDataRow(Func<TicketHistoryModel, bool> predicate)
                    {
                        if (matchFound)
                        {
                            return null;
                        }

                        var dataRow = result.Where(predicate).FirstOrDefault();

                        if (dataRow != null)
                        {
                            matchFound = true;
                            return dataRow;
                        }

                        return null;
                    }

                    // Fields are tried in a fixed priority: title, order number, price level,
                    // first stop name, purchase date, begin date, expiration date. For example, a
                    // search for "ber" against a row whose title lacks it but whose first stop
                    // name contains it returns that stop name in its original casing.
                    matchingDataRow = FirstOrDefaultDataRow(
                        m => !string.IsNullOrWhiteSpace(m.Title) &&
                             m.Title.ToLowerInvariant().Contains(lowerCaseSearchPattern));
                    if (matchingDataRow != null)
                    {
                        returnResult = matchingDataRow.Title;
                    }

                    matchingDataRow =
                        FirstOrDefaultDataRow(m =>
                            m?.WalletItem?.OrderNumber != null && m.WalletItem.OrderNumber.ToString().Contains(lowerCaseSearchPattern));
                    if (matchingDataRow != null)
                    {
                        returnResult = matchingDataRow.WalletItem.OrderNumber.ToString();
                    }

                    matchingDataRow =
                        FirstOrDefaultDataRow(m =>
                            m?.WalletItem?.LayoutData?.DruckPreisstufe != null &&
                            m.WalletItem.LayoutData.DruckPreisstufe.ToLowerInvariant()
                                .Contains(lowerCaseSearchPattern));
                    if (matchingDataRow != null)
                    {
                        returnResult = matchingDataRow.WalletItem.LayoutData.DruckPreisstufe;
                    }

                    matchingDataRow = FirstOrDefaultDataRow(m =>
                        m?.WalletItem?.LayoutData?.FirstStopName != null &&
                        m.WalletItem.LayoutData.FirstStopName.ToLowerInvariant().Contains(lowerCaseSearchPattern));
                    if (matchingDataRow != null)
                    {
                        returnResult = matchingDataRow.WalletItem.LayoutData.FirstStopName;
                    }

                    matchingDataRow = FirstOrDefaultDataRow(m =>
                        !string.IsNullOrWhiteSpace(m.PurchaseDateString) &&
                            m.PurchaseDateValueString.ToLowerInvariant().Contains(lowerCaseSearchPattern));
                    if (matchingDataRow != null)
                    {
                        returnResult = matchingDataRow.PurchaseDateValueString;
                    }

                    matchingDataRow = FirstOrDefaultDataRow(m =>
                        !string.IsNullOrWhiteSpace(m.BeginDateValueString) &&
                            m.BeginDateValueString.ToLowerInvariant().Contains(lowerCaseSearchPattern));
                    if (matchingDataRow != null)
                    {
                        returnResult = matchingDataRow.BeginDateValueString;
                    }

                    matchingDataRow = FirstOrDefaultDataRow(m =>
                        !string.IsNullOrWhiteSpace(m.ExpirationDateValueString) &&
                            m.ExpirationDateValueString.ToLowerInvariant().Contains(lowerCaseSearchPattern));
                    if (matchingDataRow != null)
                    {
                        returnResult = matchingDataRow.ExpirationDateValueString;
                    }
                }
            }

            return returnResult;
        }

        private TextItem CreateTextMenuItem(string searchText)
        {
            // Casting null picks the constructor overload that takes the colors model.
            var result = new StyledTextMenuItem((TextItemColorsModel)null)
            {
                Text = searchText,
                TextSize = 16
            };

            // Without a select action, the item shows its text but has no click command.
            if (_lastSearchSelectAction != null)
            {
                // Each lambda captures its own searchText, so a click passes that item's text to
                // the action.
                result.ClickCommand = new ActionCommand(
                    () => { _lastSearchSelectAction(searchText); });
            }

            return result;
        }
    }
}
