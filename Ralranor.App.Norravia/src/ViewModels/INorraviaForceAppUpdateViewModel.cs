/*
 * Adds a top image to the shared force-update view model contract.
 */
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Contracts.UserInterface.Style;

namespace Ralranor.App.Norravia.ViewModels
{
    public interface INorraviaForceAppUpdateViewModel : IForceAppUpdateViewModel
    {
        IImage TopImage { get; }
    }
}
