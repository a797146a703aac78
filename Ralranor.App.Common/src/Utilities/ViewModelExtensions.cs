/*
 * Finds view models among tabs and switches the main screen to the tab that holds a given view
 * model type. PresentMain looks up the tab index in the main view model and selects that tab. If
 * the selected tab pages further, it also selects the matching inner tab. It then dismisses all
 * dialogs. The wallet and shop methods are its two public entry points.
 */
using Ralranor.App.Common.ProductPresentation;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Ralranor.App.Common.Utilities
{
    public static class ViewModelExtensions
    {
        /// <summary>
        /// The first tab that is a T (its callers name the screens' interfaces); null (default)
        /// when nothing matches.
        /// </summary>
        public static T GetViewModel<T>(this IEnumerable<IViewModel> tabs) where T : IViewModel
        {
            // The sequence is materialized once, before the scan.
            var allTabs = tabs.ToList();
            for (var i = 0; i < allTabs.Count; i++)
            {
                var tab = allTabs[i];

                if (tab is T viewModel)
                {
                    return viewModel;
                }
            }

            return default(T);
        }

        /// <summary>
        /// Matches with "is", as GetViewModel does, and a tab also matches when one of its sub
        /// view models is a T. Returns -1 when no tab matches.
        /// </summary>
        public static int GetTabIndex<T>(this ObservableList<IViewModel> tabs) where T : IViewModel
        {
            for (var i = 0; i < tabs.Count; i++)
            {
                var tab = tabs[i];
                var type = tab.GetType();

                if (tab is T)
                {
                    return i;
                }

                var subTab = tab.SubViewModels?.FirstOrDefault(tabSub => tabSub is T);
                if (subTab != null)
                {
                    return i;
                }
            }

            return -1;
        }

        public static string GetViewModelName(this string viewModelName)
        {
            // Removes every occurrence of the text, not just a trailing one; for example,
            // "WalletViewModel" becomes "Wallet".
            return viewModelName.Replace("ViewModel", "");
        }

        private static async Task PresentMain<T>(this IPresenter presenter) where T : IViewModel
        {
            if (presenter.MainViewModel is IMainViewModel mainViewModel)
            {
                var tabIndex = mainViewModel.Tabs.GetTabIndex<T>();
                // When no tab matches, nothing changes and the dialogs stay open.
                if (tabIndex > -1)
                {
                    mainViewModel.CurrentTabIndex = tabIndex;
                    if (mainViewModel.CurrentTabViewModel is PagingViewModel currentTabViewModel)
                    {
                        // Uses the same matching rule one level down, so the inner tab that is
                        // itself a T, or that holds one among its sub view models, is selected.
                        var currentTabIndex = currentTabViewModel.Tabs.GetTabIndex<T>();
                        if (currentTabIndex > -1)
                        {
                            currentTabViewModel.CurrentTabIndex = currentTabIndex;
                        }
                    }

                    // Runs only after a matching tab has been selected.
                    await presenter.DismissAllDialogsAsync();
                }
            }
        }

        public static async Task PresentTicketWallet(this IPresenter presenter)
        {
            await presenter.PresentMain<IWalletViewModel>();
        }
        public static async Task PresentTicketShop(this IPresenter presenter)
        {
            await presenter.PresentMain<ITicketShopViewModel>();
        }
    }
}
