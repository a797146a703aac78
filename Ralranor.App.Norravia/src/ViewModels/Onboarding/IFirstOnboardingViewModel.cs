/*
 * Onboarding view model contract whose Setup takes an IOnboardingFrameViewModel, matching the
 * second and third.
 */
using Ralranor.App.Common.ViewModels.Onboarding;

namespace Ralranor.App.Norravia.ViewModels.Onboarding
{
    public interface IFirstOnboardingViewModel : IOnboardingViewModel
    {
        void Setup(IOnboardingFrameViewModel onboardingVm);
    }
}
