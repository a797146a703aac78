/*
 * Contract for one onboarding page: title, description, image and a skip button.
 */
namespace Ralranor.App.Common.ViewModels.Onboarding
{
    using Ralranor.App.Core.Architecture;
    using Ralranor.App.Core.Contracts;
    using Ralranor.App.Core.Contracts.UserInterface.Style;
    using Ralranor.App.Core.Utilities;

    public interface IOnboardingViewModel : IViewModel
    {
        string OnboardingDescription { get; }

        IImage OnboardingImage { get; }

        string OnboardingTitle { get; }

        string SkipButtonLabel { get; }

        string SkipButtonTestAutomationId { get; }

        /// <summary>
        /// Skip command and visibility are settable, so whoever creates the page supplies them.
        /// </summary>
        ICommand SkipButtonCommand { get; set; }

        VisibilityState SkipButtonVisibility { get; set; }
    }
}
