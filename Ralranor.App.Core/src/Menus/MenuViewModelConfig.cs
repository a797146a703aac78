/*
 * Plain configuration for a menu view model: title style, header and detail fonts and colors, and
 * a back-command flag; the constructor sets no defaults.
 */
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Contracts.UserInterface.Style;

namespace Ralranor.App.Core.Menus
{
    public class MenuViewModelConfig: IMenuViewModelConfig
    {
        public MenuViewModelTitleStyle TitleStyle { get; set; }
        public IFont HeaderFont { get; set; }
        public IColor HeaderColor { get; set; }
        public IFont DetailFont { get; set; }
        public IColor DetailColor { get; set; }
        public bool UsesBackCommand { get; set; }
    }
}
