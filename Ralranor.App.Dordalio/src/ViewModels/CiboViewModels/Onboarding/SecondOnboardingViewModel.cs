/*
 * Second Cibo onboarding page. Its header, title and description are resource strings fetched on
 * each read, and its images and colours are fixed theme values. The skip button mirrors the parent
 * OnboardingViewModel: its label, test automation id and command all come from it. This page shows
 * the skip button, while the fourth page hides it.
 */
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.ViewModels.Onboarding;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Dordalio.Theme;

namespace Ralranor.App.Dordalio.ViewModels.CiboViewModels.Onboarding
{
    public class SecondOnboardingViewModel : CiboOnboardingPageViewModel
    {
        private readonly OnboardingViewModel _onboardingVm;

        /// <summary>
        /// The parent is stored so that label and automation id reads can go through to it later.
        /// Its skip command is copied once here, so later changes to the parent's command do not
        /// reach this page.
        /// </summary>
        public SecondOnboardingViewModel(IAppContext app, OnboardingViewModel onboardingVm) : base(app)
        {
            _onboardingVm = onboardingVm;
            SkipButtonVisibility = VisibilityState.Visible;
            SkipButtonCommand = onboardingVm.SkipButtonCommand;
        }

        public override string OnboardingDescription => App.GetResString(DordalioText.ONBOARDING_CIBO_2_DESCRIPTION);

        public override string OnboardingTitle => App.GetResString(DordalioText.ONBOARDING_CIBO_2_TITLE);

        public override string OnboardingHeader => App.GetResString(DordalioText.ONBOARDING_CIBO_2_HEADER);

        public override string SkipButtonTestAutomationId => _onboardingVm.SkipButtonTestAutomationId;
        public override bool IsTitleProminent => false;
        public override IImage OnboardingImage => DordalioImageRessource.IMG_ONBOARDING_CIBO_2;
        public override IImage OnboardingBackImage => DordalioImageRessource.IMG_ONBOARDING_CIBO_2_BACK;
        /// <summary>
        /// Only the main background image is set, so both the large and the top variants are null.
        /// </summary>
        public override IImage OnboardingBackImageLarge => null;
        public override IImage OnboardingBackImageTop => null;
        public override IColor HeaderColor => DordalioColor.CiboOnboardingSecondHeader;
        public override IColor TitleColor => DordalioColor.CiboOnboardingSecondTitle;
        public override IColor DescriptionColor => DordalioColor.CiboOnboardingSecondDescription;

        /// <summary>
        /// A plain settable property, set from the parent in the constructor.
        /// </summary>
        public override ICommand SkipButtonCommand { get; set; }

        public override string SkipButtonLabel=> _onboardingVm.SkipButtonLabel;

        /// <summary>
        /// The value lives in the base class's store through Get and Set, starting as Visible from
        /// the constructor.
        /// </summary>
        public override VisibilityState SkipButtonVisibility {
            get => Get<VisibilityState>();
            set => Set(value);
        }
    }
}
