/*
 * Paging contract for the onboarding frame. It adds done, test-connection and skip buttons, with
 * labels, automation ids and visibility for the done and skip buttons, and an optional callback
 * for when onboarding finishes.
 */
namespace Ralranor.App.Common.ViewModels.Onboarding
{
    using System;
    using System.Threading.Tasks;
    using Ralranor.App.Common.Models;
    using Ralranor.App.Core.Architecture;
    using Ralranor.App.Core.Contracts;
    using Ralranor.App.Core.Utilities;

    public interface IOnboardingFrameViewModel : IPagingViewModel
    {
        /// <summary>
        /// A nullable Func&lt;Task&gt;, so the callback is optional and can be awaited when set.
        /// </summary>
        Func<Task>? OnBoardingFinished { get; set; }

        ICommand DoneButtonCommand { get; }

        ICommand TestConnectionButtonCommand { get; }

        ICommand SkipButtonCommand { get; }

        string DoneButtonLabel { get; set; }

        string DoneButtonTestAutomationId { get; }

        string TestConnectionButtonTestAutomationId { get; }

        string SkipButtonLabel { get; }

        string SkipButtonTestAutomationId { get; }

        /// <summary>
        /// Done colours, label and visibility are all settable, so they can change from page to
        /// page.
        /// </summary>
        ButtonColorsModel DoneButtonColors { get; set; }

        VisibilityState DoneButtonVisibility { get; set; }

        VisibilityState SkipButtonVisibility { get; set; }
    }
}
