/*
 * Third onboarding contract, with the same Setup taking an IOnboardingFrameViewModel as the
 * others.
 */
using Ralranor.App.Common.ViewModels.Onboarding;

namespace Ralranor.App.Norravia.ViewModels.Onboarding
{
    public interface IThirdOnboardingViewModel : IOnboardingViewModel
    {
        void Setup(IOnboardingFrameViewModel onboardingVm);
    }
}
