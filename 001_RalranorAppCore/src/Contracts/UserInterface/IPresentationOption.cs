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
        Name
    }

    public enum PresentationType
    {
        Default,
        Stack
    }
}
