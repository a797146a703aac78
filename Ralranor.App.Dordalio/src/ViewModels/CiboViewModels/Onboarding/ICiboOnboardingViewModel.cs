using Ralranor.App.Common.ViewModels.Onboarding;
using Ralranor.App.Core.Contracts.UserInterface.Style;

namespace Ralranor.App.Dordalio.ViewModels.CiboViewModels.Onboarding
{
    /// <summary>
    /// View model containing the information needed for displaying the onboarding view.
    /// </summary>
    public interface ICiboOnboardingViewModel : IOnboardingViewModel
    {
        /// <summary>
        /// The onboarding header that is displayed.
        /// </summary>
        string OnboardingHeader { get; }

        /// <summary>
        /// Whether the title is prominent.
        /// </summary>
        bool IsTitleProminent { get; }

        /// <summary>
        /// The image displayed on the bottom part of the screen.
        /// </summary>
        IImage OnboardingBackImage { get; }
        /// <summary>
        /// The large Image displayed on the bottom part of the screen
        /// </summary>
        IImage OnboardingBackImageLarge { get; }
        /// <summary>
        /// The image displayed on top of the image on the bottom.
        /// </summary>
        IImage OnboardingBackImageTop { get; }

        /// <summary>
        /// The colour of the header.
        /// </summary>
        IColor HeaderColor { get; }

        /// <summary>
        /// The colour of the title.
        /// </summary>
        IColor TitleColor { get; }

        /// <summary>
        /// The colour of the description.
        /// </summary>
        IColor DescriptionColor { get; }
    }
}
