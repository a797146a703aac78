/*
 * Settings for a menu view model: title style, header and detail fonts and colors, and whether it
 * uses a back command.
 */
using Ralranor.App.Core.Contracts.UserInterface.Style;

namespace Ralranor.App.Core.Menus
{
    public interface IMenuViewModelConfig
    {
        MenuViewModelTitleStyle TitleStyle { get; set; }
        IFont HeaderFont { get; set; }
        IColor HeaderColor { get; set; }
        IFont DetailFont { get; set; }
        IColor DetailColor { get; set; }

        bool UsesBackCommand { get; set; }
    }
}
