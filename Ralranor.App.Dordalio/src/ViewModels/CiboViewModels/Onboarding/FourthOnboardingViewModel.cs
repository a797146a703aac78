/*
 * Fourth Cibo onboarding page. Its texts are looked up from resources each time a property is
 * read, and its images and colours come from the Dordalio theme. The skip button's label,
 * automation id and command are taken from the parent OnboardingViewModel, so skipping here runs
 * the parent's skip flow. Unlike the second page, this page starts with the skip button invisible.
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
    public class FourthOnboardingViewModel : CiboOnboardingPageViewModel
    {
        private readonly OnboardingViewModel _onboardingVm;

        /// <summary>
        /// The parent view model must not be null, because its command is read here and its label
        /// and automation id are read on every access.
        /// </summary>
        public FourthOnboardingViewModel(IAppContext app, OnboardingViewModel onboardingVm) : base(app)
        {
            _onboardingVm = onboardingVm;
            SkipButtonVisibility = VisibilityState.Invisible;
            SkipButtonCommand = onboardingVm.SkipButtonCommand;
        }

        public override string OnboardingDescription => App.GetResString(DordalioText.ONBOARDING_CIBO_4_DESCRIPTION);

        public override string OnboardingTitle => App.GetResString(DordalioText.ONBOARDING_CIBO_4_TITLE);

        public override string OnboardingHeader => App.GetResString(DordalioText.ONBOARDING_CIBO_4_HEADER);

        public override string SkipButtonTestAutomationId => _onboardingVm.SkipButtonTestAutomationId;

        public override bool IsTitleProminent => false;

        public override IImage OnboardingImage => DordalioImageRessource.IMG_ONBOARDING_CIBO_4;
        public override IImage OnboardingBackImage => DordalioImageRessource.IMG_ONBOARDING_CIBO_4_BACK;
        /// <summary>
        /// This page has no large or top background image, so views bound to these two properties
        /// receive null.
        /// </summary>
        public override IImage OnboardingBackImageLarge => null;
        public override IImage OnboardingBackImageTop => null;
        public override IColor HeaderColor => DordalioColor.CiboOnboardingFourthHeader;
        public override IColor TitleColor => DordalioColor.CiboOnboardingFourthTitle;
        public override IColor DescriptionColor => DordalioColor.CiboOnboardingFourthDescription;
        /// <summary>
        /// Settable, and assigned once in the constructor from the parent's command.
        /// </summary>
        public override ICommand SkipButtonCommand { get; set; }

        public override string SkipButtonLabel => _onboardingVm.SkipButtonLabel;

        /// <summary>
        /// The value is kept in the base class's store through Get and Set rather than in a field,
        /// so the Invisible state set in the constructor is what readers first see.
        /// </summary>
        public override VisibilityState SkipButtonVisibility {
            get => Get<VisibilityState>();
            set => Set(value);
        }
    }
}
