/*
 * First page of the Cibo onboarding flow. It fills the shared onboarding page layout with its own
 * resource texts, images and colors. It is built with the parent OnboardingViewModel and borrows
 * that parent's skip command, skip label and skip automation id, so the parent must exist before
 * this page does. The skip button is hidden from the start, but its visibility can still be set
 * later.
 */
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.ViewModels.Onboarding;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Dordalio.Theme;

namespace Ralranor.App.Dordalio.ViewModels.CiboViewModels.Onboarding
{
    public class FirstOnboardingViewModel : CiboOnboardingPageViewModel
    {
        /// <summary>
        /// Parent view model. The skip label and automation id are read from it on every get, so
        /// later changes in the parent show through on this page.
        /// </summary>
        private readonly OnboardingViewModel _onboardingVm;

        public FirstOnboardingViewModel(IAppContext app, OnboardingViewModel onboardingVm) : base(app)
        {
            _onboardingVm = onboardingVm;

            SkipButtonVisibility = VisibilityState.Invisible;
            // Takes the parent's command, so skipping here skips the whole onboarding.
            SkipButtonCommand = onboardingVm.SkipButtonCommand;
        }

        public override string OnboardingDescription => App.GetResString(DordalioText.ONBOARDING_CIBO_1_DESCRIPTION);
        public override string OnboardingTitle => App.GetResString(DordalioText.ONBOARDING_CIBO_1_TITLE);
        public override string OnboardingHeader => App.GetResString(DordalioText.ONBOARDING_CIBO_1_HEADER);
        public override string SkipButtonTestAutomationId => _onboardingVm.SkipButtonTestAutomationId;
        public override bool IsTitleProminent => true;
        /// <summary>
        /// No front image and no plain back image. The page relies only on the large and top back
        /// images below.
        /// </summary>
        public override IImage OnboardingImage => null;
        public override IImage OnboardingBackImage => null;
        public override IImage OnboardingBackImageLarge => DordalioImageRessource.IMG_ONBOARDING_CIBO_1_BACK;
        public override IImage OnboardingBackImageTop => DordalioImageRessource.IMG_ONBOARDING_CIBO_1;

        public override IColor HeaderColor => DordalioColor.CiboOnboardingFirstHeader;
        public override IColor TitleColor => DordalioColor.CiboOnboardingFirstTitle;
        public override IColor DescriptionColor => DordalioColor.CiboOnboardingFirstDescription;

        public override ICommand SkipButtonCommand { get; set; }
        public override string SkipButtonLabel => _onboardingVm.SkipButtonLabel;

        /// <summary>
        /// Kept in the base class's Get/Set store rather than a field, unlike SkipButtonCommand,
        /// which is a plain auto-property.
        /// </summary>
        public override VisibilityState SkipButtonVisibility { get => Get<VisibilityState>(); set => Set(value); }
    }
}
