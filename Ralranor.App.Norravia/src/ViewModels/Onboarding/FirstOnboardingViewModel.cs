/*
 * Supplies the text, image and skip button for the first onboarding page, taking the skip button's
 * label, test id and command from the frame view model passed to Setup.
 */
using Ralranor.App.Norravia.Settings;
using Ralranor.App.Norravia.Theme;
using Ralranor.App.Common;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.ViewModels.Onboarding;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Utilities;
using Ralranor.App.UITest.Shared;

namespace Ralranor.App.Norravia.ViewModels.Onboarding
{
    public class FirstOnboardingViewModel : ViewModel, IFirstOnboardingViewModel
    {
        private IOnboardingFrameViewModel _onboardingVm = null!;

        public FirstOnboardingViewModel(ICoreApp coreApp) : base(coreApp) { }

        /// <summary>
        /// Setup has to run before SkipButtonLabel or SkipButtonTestAutomationId is read, because
        /// _onboardingVm stays null until then.
        /// </summary>
        public void Setup(IOnboardingFrameViewModel onboardingVm)
        {
            _onboardingVm = onboardingVm;
            SkipButtonVisibility = VisibilityState.Visible;
            // The frame's command object is reused as is, so this page's skip button runs exactly
            // what the frame's skip button runs.
            SkipButtonCommand = onboardingVm.SkipButtonCommand;
        }

        /// <inheritdoc />
        public string OnboardingDescription => GetResString(NorraviaText.ONBOARDING_1_DESCRIPTION);

        /// <inheritdoc />
        public IImage OnboardingImage => NorraviaImageRessource.IMG_ONBOARDING_1;

        /// <inheritdoc />
        public string OnboardingTitle => GetResString(NorraviaText.ONBOARDING_1_TITLE);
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
