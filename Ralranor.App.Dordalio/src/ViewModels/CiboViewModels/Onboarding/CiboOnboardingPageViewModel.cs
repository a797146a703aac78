/*
 * Abstract base for the Cibo onboarding pages. It adds the header text, title prominence,
 * background images and colours that each page must supply on top of OnboardingPageViewModel.
 */
using Ralranor.App.Common.ViewModels.Onboarding;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts.UserInterface.Style;

namespace Ralranor.App.Dordalio.ViewModels.CiboViewModels.Onboarding
{
    public abstract class CiboOnboardingPageViewModel : OnboardingPageViewModel, ICiboOnboardingViewModel
    {
        /// <summary>
        /// Returns CoreApp.Current on each access. The context passed to the constructor is used
        /// only to resolve ICoreApp for the base class.
        /// </summary>
        protected IAppContext App => CoreApp.Current;
        protected CiboOnboardingPageViewModel(IAppContext app) : base(app.Resolve<ICoreApp>())
        {
        }

        public abstract string OnboardingHeader { get; }
        public abstract bool IsTitleProminent { get; }
        public abstract IImage OnboardingBackImage { get; }
        public abstract IImage OnboardingBackImageLarge { get; }
        public abstract IImage OnboardingBackImageTop { get; }
        public abstract IColor HeaderColor { get; }
        public abstract IColor TitleColor { get; }
        public abstract IColor DescriptionColor { get; }
    }
}
