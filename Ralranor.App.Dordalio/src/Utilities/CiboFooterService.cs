/*
 * Keeps the footer of each tab view model in step with the ticketing session and the check-in
 * state. The constructor collects the main view model's tabs that implement ICiboFooterViewModel.
 * It gives each one info and footer commands and the styling for the current check-in state, then
 * subscribes to session changes and to check-in, check-out and login events. Tabs created later
 * join through AddViewModel and leave through RemoveViewModel. Session changes toggle footer
 * visibility, and check-in or check-out events restyle every registered footer. Tapping the footer
 * switches to the check-in tab and, when checked in, opens the check-out dialog; the info button
 * opens a four-page onboarding dialog.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.ProductPresentation.ProductDialog;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.ViewModels.Onboarding;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.PeldaVia;
using Ralranor.App.PeldaVia.Contracts;
using Ralranor.App.PeldaVia.Models.EventArguments;
using Ralranor.App.Dordalio.Theme;
using Ralranor.App.Dordalio.ViewModels.CiboViewModels;
using Ralranor.App.Dordalio.ViewModels.CiboViewModels.Onboarding;
using Ralranor.App.Module.TicketingApp;

namespace Ralranor.App.Dordalio.Utilities
{
    public class CiboFooterService
    {
        /// <summary>
        /// Every footer that events restyle; filled by the constructor and AddViewModel. A view
        /// model added twice is updated twice, and Remove drops only its first occurrence.
        /// </summary>
        private readonly List<ICiboFooterViewModel> _viewModels = new List<ICiboFooterViewModel>();

        public CiboFooterService()
        {
            // Without a main view model no tab is collected and no event is subscribed, so footers
            // added later through AddViewModel get their initial styling but no updates.
            var mainViewModel = CoreApp.Resolve<MainViewModel>();
            if (mainViewModel != null)
            {
                var ticketingService = CoreApp.Resolve<ITicketingServiceApp>();

                foreach (var viewModel in mainViewModel.Tabs)
                {
                    if (viewModel is ICiboFooterViewModel cbViewModel)
                    {
                        _viewModels.Add(cbViewModel);
                        cbViewModel.FooterInfoCommand = new AsyncCommand(InfoButtonCommand);
                        // Runs once per matching tab and sets visibility on all tabs collected so
                        // far, so the last call covers every tab found here.
                        OnSessionStateChanged();
                        // Tabs found at construction take the current check-in state from the
                        // service, as AddViewModel does.
                        var currentCiboService = CoreApp.Resolve<IPeldaViaService>();
                        if (currentCiboService != null && currentCiboService.IsCheckedIn)
                        {
                            SetupIsCheckedIn(cbViewModel);
                        }
                        else
                        {
                            SetupIsCheckedOut(cbViewModel);
                        }
                        cbViewModel.FooterCommand = new AsyncCommand(FooterClickCommand);
                    }
                }

                // OnSessionStateChanged reads the session from ITicketingService, a separate
                // resolution from the ITicketingServiceApp whose event it handles.
                ticketingService.SessionStateChanged += OnSessionStateChanged;

                var ciboService = CoreApp.Resolve<IPeldaViaService>();
                if (ciboService != null)
                {
                    // Each handler loops over _viewModels when it runs, so footers added after
                    // subscription are included.
                    ciboService.Delegate.OnDidCheckInEvent += OnDidCheckIn;
                    ciboService.Delegate.OnDidCheckOutEvent += OnDidCheckOut;
                    ciboService.Delegate.OnDidLoginEvent += OnDidLogIn;
                }
            }
        }

        public void AddViewModel(ICiboFooterViewModel ciboTabFooterViewModel)
        {
            // Unlike the constructor, this does not set FooterVisibility; a footer added here
            // keeps its current visibility until the next session change.
            _viewModels.Add(ciboTabFooterViewModel);
            ciboTabFooterViewModel.FooterInfoCommand = new AsyncCommand(InfoButtonCommand);
            var ciboService = CoreApp.Resolve<IPeldaViaService>();
            if (ciboService != null && ciboService.IsCheckedIn)
            {
                SetupIsCheckedIn(ciboTabFooterViewModel);
            }
            else
            {
                SetupIsCheckedOut(ciboTabFooterViewModel);
            }

            ciboTabFooterViewModel.FooterCommand = new AsyncCommand(FooterClickCommand);
        }

        public void RemoveViewModel(ICiboFooterViewModel ciboTabFooterViewModel)
        {
            _viewModels.Remove(ciboTabFooterViewModel);
        }

        private void OnDidLogIn(object sender, System.EventArgs e)
        {
        }

        public void OnSessionStateChanged()
        {
            var ticketingService = CoreApp.Resolve<ITicketingService>();

            foreach (var viewModel in _viewModels)
            {
                // Footers are visible only while a session exists; a ticketing service that cannot
                // be resolved counts as no session.
                viewModel.FooterVisibility = ticketingService?.Session != null
                    ? VisibilityState.Visible
                    : VisibilityState.Invisible;
            }
        }

        public void OnDidCheckIn(object sender, CiboDidCheckInArgs e)
        {
            foreach (var viewModel in _viewModels)
            {
                SetupIsCheckedIn(viewModel);
            }
        }

        /// <summary>
        /// The restyling is synchronous, so a completed task is returned.
        /// </summary>
        public Task OnDidCheckOut(object sender, CiboCheckOutArgs e)
        {
            foreach (var viewModel in _viewModels)
            {
                SetupIsCheckedOut(viewModel);
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Checked out, the title image is the check-in icon; SetupIsCheckedIn mirrors this with
        /// the check-out icon. The icon shows the action that is available.
        /// </summary>
        private void SetupIsCheckedOut(ICiboFooterViewModel ciboTabFooterViewModel)
        {
            ciboTabFooterViewModel.FooterBackgroundColor = DordalioColor.CiboTabFooterCheckedOutBackground;
            ciboTabFooterViewModel.FooterTitle = CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_FOOTER_TITLE_CHECKED_OUT);
            ciboTabFooterViewModel.FooterTitleImage = DordalioImageRessource.ICON_CHECK_IN;
            ciboTabFooterViewModel.FooterContentColor = DordalioColor.CiboTabFooterCheckedOutContent;
            ciboTabFooterViewModel.FooterInfoImage = DordalioImageRessource.CIBO_EEZY_INFO_CHECKED_OUT;
        }

        private void SetupIsCheckedIn(ICiboFooterViewModel ciboTabFooterViewModel)
        {
            ciboTabFooterViewModel.FooterBackgroundColor = DordalioColor.CiboTabFooterCheckedInBackground;
            ciboTabFooterViewModel.FooterTitle = CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_FOOTER_TITLE_CHECKED_IN);
            ciboTabFooterViewModel.FooterTitleImage = DordalioImageRessource.ICON_CHECK_OUT;
            ciboTabFooterViewModel.FooterContentColor = DordalioColor.CiboTabFooterCheckedInContent;
            ciboTabFooterViewModel.FooterInfoImage = DordalioImageRessource.CIBO_EEZY_INFO_CHECKED_IN;
        }

        private async Task InfoButtonCommand()
        {
            // The four onboarding pages are added in display order and all share this parent view
            // model.
            var viewModel = new OnboardingViewModel(CoreApp.Resolve<ICoreApp>())
            {
                DoneButtonColors = new ButtonColorsModel(
                    (new ButtonColors(DordalioColor.CiboOnboardingSkip, DordalioColor.CiboOnboardingBackground, null)))
            };
            viewModel.Tabs.Add(new FirstOnboardingViewModel(CoreApp.Resolve<IAppContext>(), viewModel));
            viewModel.Tabs.Add(new SecondOnboardingViewModel(CoreApp.Resolve<IAppContext>(), viewModel));
            viewModel.Tabs.Add(new ThirdOnboardingViewModel(CoreApp.Resolve<IAppContext>(), viewModel));
            viewModel.Tabs.Add(new FourthOnboardingViewModel(CoreApp.Resolve<IAppContext>(), viewModel));
            await CoreApp.Resolve<IAppContext>()?.Presenter.PresentDialogAsync(viewModel);
        }

        private async Task FooterClickCommand()
        {
            // The tab switch happens only when a DordalioCheckInAndCheckedInViewModel tab exists,
            // since GetTabIndex returns a negative index otherwise. Open dialogs are dismissed
            // before the index changes.
            if (CoreApp.Resolve<IAppContext>()?.Presenter.MainViewModel is MainViewModel mainViewModel)
            {
                var tabIndex = mainViewModel.Tabs.GetTabIndex<DordalioCheckInAndCheckedInViewModel>();
                if (tabIndex >= 0)
                {
                    await CoreApp.Resolve<IAppContext>().Presenter.DismissAllDialogsAsync();
                    mainViewModel.CurrentTabIndex = tabIndex;
                }
            }

            // Runs whether or not the tab switch happened; when checked out, a tap only navigates,
            // and when checked in the check-out dialog opens on top.
            var ciboService = CoreApp.Resolve<IPeldaViaService>();
            if (ciboService != null && ciboService.IsCheckedIn)
            {
                var viewModel = new DordalioCiboCheckOutViewModel(CoreApp.Resolve<IAppContext>());
                await CoreApp.Resolve<IAppContext>().Presenter.PresentDialogAsync(viewModel);
            }
        }
    }
}
