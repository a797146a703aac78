/*
 * Defines the option keys and the two styles a presentation can take; the last three keys are
 * aliases that share values with the first three.
 */
using Ralranor.App.Core.Architecture;

namespace Ralranor.App.Core.Contracts.UserInterface
{
    public enum OptionType
    {
        IsTransition,
        TransitionViewInstance,
        TransitionName,
        PresentationType,
        WindowModal,
        Background,
        Name,
        // Names the Android presenter (012) uses for a shared-element transition.
        TransitionSharedElementAnimation = IsTransition,
        /// <summary>
        /// A switch cannot list an alias and its original as separate cases, since both have the
        /// same value.
        /// </summary>
        TransitionSharedElementSourceView = TransitionViewInstance,
        TransitionSharedElementTransition = TransitionName
    }

    public enum PresentationType
    {
        Default,
        Stack
    }
}
