/*
 * Supplies the text, image and skip button for the second onboarding page; the skip button's label
 * and test id come from the frame view model passed to Setup, which therefore has to run before
 * either is read.
 */
using Ralranor.App.Norravia.Settings;
using Ralranor.App.Norravia.Theme;
using Ralranor.App.Common;
using Ralranor.App.Common.ViewModels.Onboarding;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Utilities;
using Ralranor.App.UITest.Shared;

namespace Ralranor.App.Norravia.ViewModels.Onboarding
{
    public class SecondOnboardingViewModel : ViewModel, ISecondOnboardingViewModel
    {
        private IOnboardingFrameViewModel _onboardingVm = null!;

        public SecondOnboardingViewModel(ICoreApp coreApp) : base(coreApp) { }

        public void Setup(IOnboardingFrameViewModel onboardingVm)
        {
            _onboardingVm = onboardingVm;
            SkipButtonVisibility = VisibilityState.Visible;
            // Unlike the first page, the frame's skip command is wrapped in a new AsyncCommand
            // that awaits its Execute, so this page holds its own command object while delegating
            // the action to the frame.
            SkipButtonCommand = new AsyncCommand(async () =>
            {
                await onboardingVm.SkipButtonCommand.Execute();
            });
        }

        /// <inheritdoc />
        public string OnboardingDescription => GetResString(NorraviaText.ONBOARDING_2_DESCRIPTION);

        /// <inheritdoc />
        public IImage OnboardingImage => NorraviaImageRessource.IMG_ONBOARDING_2;

        /// <inheritdoc />
        public string OnboardingTitle => GetResString(NorraviaText.ONBOARDING_2_TITLE);
        public string SkipButtonTestAutomationId => _onboardingVm.SkipButtonTestAutomationId;

        /// <inheritdoc />
        public ICommand SkipButtonCommand { get; set; } = null!;

        public string SkipButtonLabel => _onboardingVm.SkipButtonLabel;

        /// <inheritdoc />
        public VisibilityState SkipButtonVisibility
        {
            get => Get<VisibilityState>();
            set => Set(value);
        }
    }
}
