/*
 * Holds the app's tabs in an observable list and tracks which one is current, keeping that
 * selection valid as the list changes. The ListChanged handler falls back to the first tab
 * whenever the current one is gone or none is set. Each current-tab assignment refreshes the
 * presentation and the index property. Presentation notices go to the main view first, then to
 * every tab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.Api.Core.Extensions;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Common.ViewModels
{
    public class MainViewModel : ViewModel, IMainViewModel
    {
        public event EventHandler TabIndexChanged;

        public int CurrentTabIndex
        {
            // Derived from the current view model's position in Tabs rather than stored, so it
            // follows replacements and reorders.
            get => Tabs.IndexOf(CurrentTabViewModel);
            set
            {
                // Out-of-range values are ignored; with three tabs, setting 3 or -1 leaves the
                // current tab unchanged.
                if (value >= 0 && value < Tabs.Count)
                {
                    CurrentTabViewModel = Tabs[value];
                }
            }
        }

        public IViewModel CurrentTabViewModel
        {
            get => Get<ViewModel>();
            private set
            {
                // The presentation and index notifications fire on every assignment, but
                // TabIndexChanged only when Set reports a change.
                var changed = Set(value);

                Presenter.TriggerPresentationChangedEvent();
                OnPropertyChangedExplicit(nameof(CurrentTabIndex));

                if (changed)
                {
                    TabIndexChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public void ReplaceTab(int index, ViewModel viewModel)
        {
            // Read before the replacement, while the old view model is still in Tabs and its index
            // can still be found.
            var currentIndex = CurrentTabIndex;
            Tabs.ReplaceAt(index, viewModel, true);

            // Assigning the new view model before raising the change event lets the ListChanged
            // handler find it in Tabs instead of falling back to the first tab.
            if (currentIndex == index)
                CurrentTabViewModel = viewModel;

            Tabs.TriggerChangedEvent();
        }

        public override IEnumerable<IViewModel> SubViewModels => Tabs;

        public override IViewModel ActiveSubViewModel => CurrentTabViewModel;

        public ObservableList<IViewModel> Tabs
        {
            get => Get<ObservableList<IViewModel>>();
            private set => Set(value);
        }

        public MainViewModel(ICoreApp coreApp, IConfiguration configuration) : base(coreApp)
        {
            Title = configuration.AppName;
            Tabs = new ObservableList<IViewModel>();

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

        protected override void OnNotifyPresentation()
        {
            base.OnNotifyPresentation();

            foreach (var tab in Tabs)
            {
                tab.NotifyPresentation();
            }
        }

        /// <summary>
        /// Like a paging view model, the main view tells each tab, in list order, that it is shown.
        /// </summary>
        protected override async Task OnNotifyPresentationCompletedAsync()
        {
            // The version check is started without being awaited; a missing service is skipped by
            // the null check.
            var versionHelper = CoreApp.GetService<IVersionHelper>();
            versionHelper?.CheckSupportedVersion().DoNotWait(CoreApp.AppLog);

            await base.OnNotifyPresentationCompletedAsync();

            foreach (var tab in Tabs)
            {
                await tab.NotifyPresentationCompletedAsync();
            }
        }
    }
}
