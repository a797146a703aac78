/*
 * Presents two child view models, current tickets and ticket history, as tabs behind a pair of
 * category buttons, and drives one shared navigation bar from whichever child is current. Changing
 * tabs goes through the overridden CurrentTabViewModel setter, which calls UpdateNavigation with
 * the incoming tab before the base setter stores it. The history child can also push updates
 * through NavigationDidUpdate and through PropertyChanged. Ticket store calls are forwarded to the
 * tickets child. A full refresh also runs the history child's refresh command, and search text is
 * mirrored into the history child.
 */
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.ViewModels.TabViewModel;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Dordalio.Theme;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Dordalio.ViewModels
{
    public class DordalioFullWalletViewModel : PagingViewModel, ITabViewModel, ITicketStore
    {
        public DordalioWalletViewModel TicketsViewModel { get; private set; }
        public DordalioTicketHistoryViewModel TicketsHistoryViewModel { get; private set; }

        /// <summary>
        /// Tab icons, tab text and the updating flag are all read through from the tickets child on
        /// each access.
        /// </summary>
        public IImage TabIconResourceActive => TicketsViewModel.TabIconResourceActive;
        public IImage TabIconResourceInactive => TicketsViewModel.TabIconResourceInactive;
        public ITextResource TabText => TicketsViewModel.TabText;
        public bool Updating => TicketsViewModel.Updating;

        public List<TabCategoryButtonModel> TabCategoryButtons { get; private set; }
        /// <summary>
        /// Both buttons are created as field initializers, so they already exist when the
        /// constructor adds them to TabCategoryButtons and wires their actions.
        /// </summary>
        private TabCategoryButtonModel _tabCategoryButtonTickets = new(Core.CoreApp.Resolve<ICoreApp>());
        private TabCategoryButtonModel _tabCategoryButtonTicketHistory = new(Core.CoreApp.Resolve<ICoreApp>());

        public IImage NavLeftImage
        {
            get => Get<IImage>();
            set => Set(value);
        }

        public IColor NavLeftImageColor
        {
            get => Get<IColor>();
            set => Set(value);
        }

        public VisibilityState NavLoadingVisibility
        {
            get => Get<VisibilityState>();
            set => Set(value);
        }

        public IImage NavRightImage
        {
            get => Get<IImage>();
            set => Set(value);
        }

        public IColor NavRightImageColor
        {
            get => Get<IColor>();
            set => Set(value);
        }

        public ICommand NavRightImageCommand
        {
            get => Get<ICommand>();
            set => Set(value);
        }

        public Core.Architecture.IUITestAutomationId NavRightImageTestAutomationId
        {
            get => Get<Core.Architecture.IUITestAutomationId>();
            set => Set(value);
        }

        public bool IsSearchModeActive
        {
            get => Get<bool>();
            protected set => Set(value);
        }

        /// <summary>
        /// UpdateNavigation also assigns this property from the history child. In that case the
        /// values already match, so the inequality check below skips writing back.
        /// </summary>
        public string SearchText
        {
            get => Get<string>();
            set
            {
                Set(value);
                // Only change when not identical to prevent infinite loop
                if (TicketsHistoryViewModel.SearchText != value)
                {
                    TicketsHistoryViewModel.SearchText = value;
                }
            }
        }

        public DordalioFullWalletViewModel(IAppContext app, TabViewModelConfig config)
            : base(app.Resolve<ICoreApp>())
        {
            // Create child tabs
            TicketsViewModel = app.Resolve<DordalioWalletViewModel>();
            TicketsHistoryViewModel = app.Resolve<DordalioTicketHistoryViewModel>();
            // Tickets comes first and history second; the button order shown matches the tab order
            // added further down.
            TabCategoryButtons = new List<TabCategoryButtonModel>()
            {
                _tabCategoryButtonTickets,
                _tabCategoryButtonTicketHistory
            };

            // Set-up the appearance of the tab navigation bar
            Title = app.GetResString(Text.CAPTION_YOURTICKETS);
            _tabCategoryButtonTickets.Title = DordalioText.WALLETVIEWMODEL_TITLE;
            _tabCategoryButtonTicketHistory.Title = Text.WALLETHISTORYVIEWMODEL_TITLE;

            // Set-up the buttons and the tabs
            _tabCategoryButtonTickets.IsActive = true;
            _tabCategoryButtonTicketHistory.IsActive = false;

            // Each action flips both flags so exactly one button is active. It then selects the
            // tab by looking up its position in Tabs when clicked, so the index comes from Tabs at
            // click time rather than from a fixed number.
            _tabCategoryButtonTickets.Action = new ActionCommand(() =>
            {
                _tabCategoryButtonTickets.IsActive = true;
                _tabCategoryButtonTicketHistory.IsActive = false;
                CurrentTabIndex = Tabs.IndexOf(TicketsViewModel);
            });

            _tabCategoryButtonTicketHistory.Action = new ActionCommand(() =>
            {
                _tabCategoryButtonTickets.IsActive = false;
                _tabCategoryButtonTicketHistory.IsActive = true;
                CurrentTabIndex = Tabs.IndexOf(TicketsHistoryViewModel);
            });

            // This gives tickets index 0 and history index 1; the button actions above find these
            // entries through IndexOf.
            Tabs.AddRange(new List<IViewModel>() { TicketsViewModel, TicketsHistoryViewModel });

            // Listen to nav changes of sub tab
            TicketsHistoryViewModel.NavigationDidUpdate = UpdateNavigation;
            TicketsHistoryViewModel.PropertyChanged += TicketsHistoryViewModel_PropertyChanged;

            // Listen to navigation to next page
            app.Presenter.PresentationChanged += (s, e) =>
            {
                if (e.NewTopPresentation?.ViewModel is MainViewModel vm &&
                    vm.CurrentTabViewModel is DordalioFullWalletViewModel &&
                    CurrentTabViewModel == TicketsHistoryViewModel)
                {
                    TicketsHistoryViewModel.RefreshCommand?.Execute();
                }
            };
        }

        /// <summary>
        /// The finalizer removes the PropertyChanged handler that was attached in the constructor.
        /// </summary>
        ~DordalioFullWalletViewModel()
        {
            TicketsHistoryViewModel.PropertyChanged -= TicketsHistoryViewModel_PropertyChanged;
        }

        /// <summary>
        /// Only a change of search mode or refresh progress triggers a refresh of the bar, and only
        /// while history is the selected tab. Changes that arrive while the tickets tab is shown
        /// are ignored.
        /// </summary>
        private void TicketsHistoryViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (CurrentTabViewModel == TicketsHistoryViewModel &&
                (e.PropertyName == nameof(TicketsHistoryViewModel.IsSearchModeActive) || e.PropertyName == nameof(TicketsHistoryViewModel.IsRefreshInProgress)))
            {
                UpdateNavigation(TicketsHistoryViewModel);
            }
        }

        public override IViewModel CurrentTabViewModel
        {
            get => base.CurrentTabViewModel;
            protected set
            {
                // The bar is filled from the new tab before the base setter runs, so its state
                // already matches the tab being selected.
                UpdateNavigation(value);
                base.CurrentTabViewModel = value;
            }
        }

        /// <summary>
        /// The two branches compare by reference; a view model that is neither child leaves every
        /// navigation property unchanged. The history branch never sets NavLeftImage or
        /// NavLeftImageColor, so those keep the values last set by the tickets branch.
        /// </summary>
        private void UpdateNavigation(IViewModel viewModel)
        {
            if (viewModel == TicketsViewModel)
            {
                // Search mode is forced off for the tickets tab, regardless of the history child's
                // state.
                IsSearchModeActive = false;

                // Set the effective navigation bar appearance
                NavLeftImage = TicketsViewModel.DordalioLogo;
                NavLeftImageColor = TicketsViewModel.LogoColor;
                NavRightImage = TicketsViewModel.FavoriteImage;
                NavRightImageColor = TicketsViewModel.FavoriteButtonColor;
                NavRightImageCommand = TicketsViewModel.OpenFavoriteTicketsCommand;
                NavRightImageTestAutomationId = TicketsViewModel.FavoriteButtonTestAutomatedTestId;
                NavLoadingVisibility = TicketsViewModel.IsRefreshInProgress;
            }

            if (viewModel == TicketsHistoryViewModel)
            {
                // Set the effective navigation bar appearance
                IsSearchModeActive = TicketsHistoryViewModel.IsSearchModeActive;
                // Passing the child's own value through the SearchText setter does not write back
                // to the child, because the values are equal.
                SearchText = TicketsHistoryViewModel.SearchText;

                NavRightImage = TicketsHistoryViewModel.CurrentTopRightImage;
                NavRightImageColor = TicketsHistoryViewModel.CurrentTopRightImageColor;
                NavRightImageCommand = TicketsHistoryViewModel.TopRightButtonCommand;
                NavRightImageTestAutomationId = TicketsHistoryViewModel.SearchEditTextButtonTestAutomatedTestId;
                NavLoadingVisibility = TicketsHistoryViewModel.IsRefreshInProgress;
            }
        }

        public Task NotifyChangeTicketStoreAsync()
        {
            return ((ITicketStore)TicketsViewModel).NotifyChangeTicketStoreAsync();
        }

        /// <summary>
        /// Only the button highlight is switched here; CurrentTabIndex is not touched, so any tab
        /// change is left to the tickets child's JumpToTicket.
        /// </summary>
        public Task JumpToTicket(string ticketId, bool isNewPurchase = false)
        {
            _tabCategoryButtonTickets.IsActive = true;
            _tabCategoryButtonTicketHistory.IsActive = false;
            return ((ITicketStore)TicketsViewModel).JumpToTicket(ticketId, isNewPurchase);
        }

        /// <summary>
        /// The two refreshes run one after the other: history starts refreshing only after the
        /// tickets store refresh has completed.
        /// </summary>
        public async Task RefreshTicketStoreAsync()
        {
            await ((ITicketStore)TicketsViewModel).RefreshTicketStoreAsync();
            await TicketsHistoryViewModel.RefreshCommand.Execute();
        }

        public Task UpdateUserNotificationsAsync()
        {
            return ((ITicketStore)TicketsViewModel).UpdateUserNotificationsAsync();
        }
    }
}
