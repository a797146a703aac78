/*
 * Base for tabbed view models. It keeps an observable list of child view models, exposes that list
 * as a data source and tracks which tab is selected. When the list changes, the selection moves to
 * the first tab if the current one was removed or none was selected. Presentation and dismissal
 * notifications are forwarded to every tab.
 */
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.Utilities;

namespace Ralranor.App.Common.ViewModels
{
    public abstract class PagingViewModel : ViewModel, IPagingViewModel
    {
        public PagingViewModel(ICoreApp coreApp) : base(coreApp)
        {
            Tabs = new ObservableList<IViewModel>();

            TabsDataSource = new InMemoryDataSource<IViewModel>(Tabs);

            // Example: with tabs [A, B] and B selected, removing B selects A; emptying the list
            // selects null.
            Tabs.ListChanged += (s, e) =>
            {
                OnPropertyChangedExplicit(nameof(Tabs));

                if (CurrentTabViewModel != null)
                {
                    if (!Tabs.Contains(CurrentTabViewModel))
                    {
                        CurrentTabViewModel = Tabs.FirstOrDefault();
                    }
                }
                else
                {
                    CurrentTabViewModel = Tabs.FirstOrDefault();
                }
            };
        }


        public virtual int CurrentTabIndex
        {
            // Returns -1 when no tab is selected or the selected one is not in the list.
            get { return Tabs.IndexOf(CurrentTabViewModel); }
            set
            {
                // Out-of-range values are ignored; for example, index 2 with two tabs keeps the
                // current selection.
                if (value >= 0 && value < Tabs.Count)
                {
                    CurrentTabViewModel = Tabs[value];
                }
            }
        }

        public virtual IViewModel CurrentTabViewModel
        {
            get { return Get<IViewModel>(); }
            protected set
            {
                Set(value);
                OnPropertyChangedExplicit(nameof(CurrentTabIndex));
                // Each assignment raises CurrentTabIndex and asks the presenter to refresh, so
                // bound index controls and the shown tab follow the selection.
                Presenter.TriggerPresentationChangedEvent();
            }
        }

        public override System.Collections.Generic.IEnumerable<IViewModel> SubViewModels => Tabs;
        public override IViewModel ActiveSubViewModel => CurrentTabViewModel;
        public VisibilityState TabIndicatorVisibility
        {
            get => Get<VisibilityState>();
            set => Set(value);
        }
        public ObservableList<IViewModel> Tabs { get => Get<ObservableList<IViewModel>>(); private set => Set(value); }
        public IDataSource<IViewModel> TabsDataSource { get => Get<IDataSource<IViewModel>>(); protected set => Set(value); }

        /// <summary>
        /// Shows the tab with the specified type.
        /// </summary>
        /// <returns><c>true</c> if the tab was found</returns>
        /// <param name="type">Type.</param>
        public bool ShowTab(System.Type type)
        {
            // Matches on the simple class name only: the first tab whose runtime type has the same
            // name wins, regardless of namespace, and subclasses with other names do not match.
            var tab = Tabs.FirstOrDefault(t => t.GetType().Name == type.Name);
            if (tab != null)
            {
                CurrentTabViewModel = tab;
                return true;
            }

            return false;
        }

        protected override async Task<bool> OnNotifyDismissAsync()
        {
            // Each tab must derive from ViewModel for the cast in the loop. Tabs are dismissed one
            // after another, and their results are ignored, so this always returns true and no tab
            // can veto.
            foreach (ViewModel tab in Tabs)
            {
                await tab.NotifyDismissAsync();
            }

            return true;
        }

        protected override void OnNotifyPresentation()
        {
            // Base notification first, then each tab in list order; the completed variant below
            // follows the same order and awaits each tab.
            base.OnNotifyPresentation();

            foreach (ViewModel tab in Tabs)
            {
                tab.NotifyPresentation();
            }
        }

        protected override async Task OnNotifyPresentationCompletedAsync()
        {
            await base.OnNotifyPresentationCompletedAsync();

            foreach (ViewModel tab in Tabs)
            {
                await tab.NotifyPresentationCompletedAsync();
            }
        }
    }
}
