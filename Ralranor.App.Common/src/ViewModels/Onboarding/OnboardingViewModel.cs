/*
 * Declares an abstract contract for single onboarding pages and a paging frame that hosts them.
 * The frame gives Skip and Done one shared command, which runs OnBoardingFinished when it is set
 * and otherwise dismisses the frame. A separate command checks connectivity and reports the result
 * in an error dialog. Setting CurrentTabIndex keeps the frame's skip button in line with the page
 * it shows, and reveals Done in place of the tab indicator on the last page.
 */
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Models;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.UITest.Shared;
using Ralranor.Api.Core.Contracts;
using System;
using System.Threading.Tasks;

namespace Ralranor.App.Common.ViewModels.Onboarding
{
    /// <summary>
    /// Pages expose their own skip state, which the frame copies in its CurrentTabIndex setter when
    /// the page becomes current.
    /// </summary>
    public abstract class OnboardingPageViewModel : ViewModel, IOnboardingViewModel
    {
        public abstract string OnboardingDescription { get; }
        public abstract Core.Contracts.UserInterface.Style.IImage OnboardingImage { get; }
        public abstract string OnboardingTitle { get; }
        public abstract string SkipButtonLabel { get; }
        public abstract string SkipButtonTestAutomationId { get; }
        public abstract ICommand SkipButtonCommand { get; set; }
        public abstract VisibilityState SkipButtonVisibility { get; set; }

        protected OnboardingPageViewModel(ICoreApp coreApp) : base(coreApp)
        {
        }
    }

    public class OnboardingViewModel : PagingViewModel, IOnboardingFrameViewModel
    {
        public OnboardingViewModel(ICoreApp coreApp) : base(coreApp)
        {
            // Done starts hidden and only becomes visible once CurrentTabIndex reaches the last
            // tab.
            DoneButtonVisibility = VisibilityState.Hidden;
            SkipButtonVisibility = VisibilityState.Visible;
            SkipButtonLabel = GetResString(Text.SKIP);
            DoneButtonLabel = GetResString(Text.ONBOARDING_DONE);

            // Shared by Skip and Done, so skipping ends onboarding the same way finishing does;
            // without a callback the frame simply dismisses itself.
            var onboardingDoneCommand = new AsyncCommand(async () =>
            {
                if (OnBoardingFinished != null)
                    await OnBoardingFinished();
                else
                    await Presenter.DismissDialogAsync(this);
            });

            // Builds and shows a fresh one-button dialog on each run, with a message chosen from
            // the connectivity check result.
            var onboardingTestConnectionCommand = new AsyncCommand(async () =>
            {
                var menu_items = new ObservableList<MenuItem>();


                // The dialog view model is fetched from the service container on each run.
                var errorDialogVm = CoreApp.GetService<IErrorDialogViewModel>();

                // Created with no command because its command must close over errorDialogVm; the
                // command is attached further down.
                var okButton = new StyledButtonMenuItem(CoreApp, null)
                {
                    TestAutomationId = UITestAutomation.ErrorDialogView.ErrorDialogBoxAcceptButtonAutomationId,
                    Title = GetResString(Text.OK)
                };
                menu_items.Add(okButton);

                var connectionChecker = CoreApp.GetService<IConnectivityChecker>();
                var connectionResult = await connectionChecker.CheckConnectionAsync();


                // The automation id passed to Setup differs per result.
                switch (connectionResult)
                {
                    case ConnectivityError.None:
                        errorDialogVm.Setup("Test", "Connection good", UITestAutomation.INTERNET_CONNECTION_EXISTING, menu_items);
                        break;
                    case ConnectivityError.Bad:
                        errorDialogVm.Setup("Test", "Connection bad", UITestAutomation.BAD_INTERNET_CONNECTION_ERROR, menu_items);
                        break;
                    case ConnectivityError.NoConnection:
                        errorDialogVm.Setup("Test", "Connection error", UITestAutomation.NO_INTERNET_CONNECTION_ERROR, menu_items);
                        break;
                }

                // Dismisses the same dialog instance that is presented below.
                okButton.ButtonCommand = new AsyncCommand(okButton, async () =>
                {
                    await Presenter.DismissDialogAsync(errorDialogVm);
                });

                await Presenter.PresentDialogAsync(errorDialogVm);
            });

            // Both properties are get-only, so these constructor assignments are their only
            // values.
            SkipButtonCommand = onboardingDoneCommand;
            DoneButtonCommand = onboardingDoneCommand;
            TestConnectionButtonCommand = onboardingTestConnectionCommand;
        }


        /// <summary>
        /// When left null, finishing falls back to dismissing the frame as a dialog.
        /// </summary>
        public Func<Task> OnBoardingFinished { get; set; }

        public ICommand DoneButtonCommand { get; }
        public ICommand TestConnectionButtonCommand { get; }

        public string DoneButtonLabel
        {
            get => Get<string>();
            set => Set(value);
        }

        public string DoneButtonTestAutomationId => UITestAutomation.OnBoardingView.OnBoardingDoneButtonTestAutomationId;

        public string TestConnectionButtonTestAutomationId => UITestAutomation.OnBoardingView.OnBoardingTestConnectionButtonTestAutomationId;

        public VisibilityState DoneButtonVisibility
        {
            get => Get<VisibilityState>();
            set => Set(value);
        }

        public VisibilityState SkipButtonVisibility
        {
            get => Get<VisibilityState>();
            set => Set(value);
        }

        public ICommand SkipButtonCommand { get; }

        public virtual string SkipButtonLabel
        {
            get => Get<string>();
            protected set => Set(value);
        }

        public string SkipButtonTestAutomationId => UITestAutomation.OnBoardingView.SkipButtonTestAutomationId;

        /// <summary>
        /// Base state is updated first, so CurrentTabViewModel already refers to the new page when
        /// it is read below.
        /// </summary>
        public override int CurrentTabIndex
        {
            get => base.CurrentTabIndex;
            set
            {
                base.CurrentTabIndex = value;
                // A page that does not implement IOnboardingViewModel, or no current page, leaves
                // Skip visible.
                SkipButtonVisibility = (CurrentTabViewModel as IOnboardingViewModel)?.SkipButtonVisibility ?? VisibilityState.Visible;
                // For example, with three tabs only index 2 shows Done and hides the indicator;
                // indices 0 and 1 do the opposite.
                if (value == Tabs.Count - 1)
                {
                    TabIndicatorVisibility = VisibilityState.Hidden;
                    DoneButtonVisibility = VisibilityState.Visible;
                }
                else
                {
                    DoneButtonVisibility = VisibilityState.Hidden;
                    TabIndicatorVisibility = VisibilityState.Visible;
                }
            }
        }

        /// <summary>
        /// Starts as ButtonColorsModel.DEFAULT and is settable or overridable per subclass.
        /// </summary>
        public virtual ButtonColorsModel DoneButtonColors { get; set; } = ButtonColorsModel.DEFAULT;
    }
}
