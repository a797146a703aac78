/*
 * View model for the third onboarding page. Setup has to run first: it stores the frame view model
 * that the skip label and automation id read from, hides the skip button and builds the
 * description from platform-dependent text. The title and image are fixed resources.
 */
using Ralranor.App.Norravia.Theme;
using Ralranor.App.Common.ViewModels.Onboarding;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Utilities;

namespace Ralranor.App.Norravia.ViewModels.Onboarding
{
    public class ThirdOnboardingViewModel : ViewModel, IThirdOnboardingViewModel
    {
        /// <summary>
        /// Null until Setup runs. SkipButtonTestAutomationId and SkipButtonLabel throw
        /// NullReferenceException if read earlier.
        /// </summary>
        private IOnboardingFrameViewModel _onboardingVm;
        public ThirdOnboardingViewModel(ICoreApp coreApp) : base(coreApp)
        {
        }

        public void Setup(IOnboardingFrameViewModel onboardingVm)
        {
            _onboardingVm = onboardingVm;
            // The skip command is still forwarded from the frame even though the button is
            // collapsed on this page.
            SkipButtonVisibility = VisibilityState.Collapsed;
            SkipButtonCommand = onboardingVm.SkipButtonCommand;

            var PlatformService = CoreApp.GetService<IPlatformService>();

            // Android picks the GOOGLEPAY text and every other platform picks APPLEPAY. The chosen
            // text is inserted into the description format string.
            var guide = Platform.Android == PlatformService.GetPlatform() ? GetResString(Text.GOOGLEPAY) : GetResString(Text.APPLEPAY);
            OnboardingDescription = string.Format(GetResString(NorraviaText.ONBOARDING_3_DESCRIPTION), guide);
        }

        public string OnboardingDescription { get; private set; }
        public IImage OnboardingImage => NorraviaImageRessource.IMG_ONBOARDING_3;
        public string OnboardingTitle => GetResString(Text.ONBOARDING_3_TITLE);
        public string SkipButtonTestAutomationId => _onboardingVm.SkipButtonTestAutomationId;
        public ICommand SkipButtonCommand { get; set; }
        public string SkipButtonLabel => _onboardingVm.SkipButtonLabel;
        public VisibilityState SkipButtonVisibility
        {
            get => Get<VisibilityState>();
            set => Set(value);
        }
    }
}
