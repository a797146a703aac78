/*
 * Second onboarding contract; its Setup, like the first's, takes an IOnboardingFrameViewModel.
 */
using Ralranor.App.Common.ViewModels.Onboarding;

namespace Ralranor.App.Norravia.ViewModels.Onboarding
{
    public interface ISecondOnboardingViewModel : IOnboardingViewModel
    {
        void Setup(IOnboardingFrameViewModel onboardingVm);
    }
}
