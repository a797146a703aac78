/*
 * Runs one search for the view model's current SearchTerm and fills Results with what the provider
 * returns. It sets the view model's SearchSuccess flag to match. A term that fails the provider's
 * condition clears the list without searching. A cancelled search changes nothing, and any other
 * failure is logged and marks the search unsuccessful.
 */
using System;
using System.Threading.Tasks;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Logging;

namespace Ralranor.App.Core.GenericSearchViewModel
{
    /// <summary>
    /// Runs the provider's search for the view model's SearchTerm and puts the found items into
    /// Results. A search superseded by a newer one (cancelled) leaves the results untouched.
    /// </summary>
    public class SearchAndFilterCommand<TItemType> : Command where TItemType : class
    {
        private readonly ISearchViewModel _viewModel;
        private readonly ISearchProvider<TItemType> _searchProvider;
        private readonly IAppLog _appLog;

        public SearchAndFilterCommand(ISearchViewModel viewModel, ISearchProvider<TItemType> searchProvider, IAppLog appLog)
            : base(viewModel)
        {
            _viewModel = viewModel;
            _searchProvider = searchProvider;
            _appLog = appLog;
        }

        /// <summary>
        /// The same list instance lives as long as the command does, so views bound to it see every
        /// Clear and InsertRange.
        /// </summary>
        public ObservableList<TItemType> Results { get; } = new ObservableList<TItemType>();

        protected override async Task OnExecute(params object[] parameters)
        {
            var searchTerm = _viewModel.SearchTerm;
            // A term the provider rejects counts as success, so the view shows an empty list
            // rather than an error.
            if (!_searchProvider.SearchConditionSatisfied(searchTerm))
            {
                Results.Clear();
                _viewModel.SearchSuccess = true;
                return;
            }

            try
            {
                var result = await _searchProvider.Search(searchTerm);
                // The list is cleared only after the await, so the previous results stay visible
                // while the search runs.
                Results.Clear();
                if (result?.Results != null)
                {
                    // The list was just cleared, so inserting at 0 puts the results in the
                    // provider's order.
                    Results.InsertRange(0, result.Results);
                }

                // A null result or an empty one gives false.
                _viewModel.SearchSuccess = result != null && !result.IsEmpty;
            }
            catch (OperationCanceledException)
            {
                // A newer search replaced this one.
            }
            catch (Exception ex)
            {
                // _appLog may be null. Results keep whatever they held before this search.
                _appLog?.Ex("Search failed for '" + searchTerm + "'", ex);
                _viewModel.SearchSuccess = false;
            }
        }
    }
}
