/*
 * Declares the three members a tab needs, an active icon, an inactive icon and a text, without
 * extending any other interface.
 */
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Common.ViewModels.TabViewModel
{
    public interface ITabViewModel
    {
        IImage TabIconResourceActive { get; }

        IImage TabIconResourceInactive { get; }

        ITextResource TabText { get; }
    }
}
