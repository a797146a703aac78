/*
 * A button menu item that holds a color model, a style model and an optional title image. The
 * style is resolved from the argument, then a ButtonStyleModel service registered in the app, then
 * the default.
 */
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Models.List;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;

namespace Ralranor.App.Common.MenuItems
{
    public class StyledButtonMenuItem : ButtonItem, IStyledMenuItem<ButtonColorsModel>, IListModelItem
    {
        public ButtonColorsModel Colors { get; set; }
        public ButtonStyleModel Style { get; set; }

        public StyledButtonMenuItem
            (ICoreApp coreApp, ButtonColorsModel colors = null, ButtonStyleModel style = null)
        {
            Colors = colors ?? ButtonColorsModel.DEFAULT;
            Style = style ?? coreApp.GetService<ButtonStyleModel>() ?? ButtonStyleModel.DEFAULT;
        }

        /// <summary>
        /// Hides the base FitContent with an independent value, so code holding a base-type
        /// reference sees the base member.
        /// </summary>
        public new bool FitContent { get; set; }
        public IColor BackgroundColor { get; set; }

        public IImage TitleImageResource
        {
            get => Get<IImage>();
            set => Set(value);
        }

        /// <summary>
        /// True once any title image is assigned.
        /// </summary>
        public bool HasTitleImage => TitleImageResource != null;
    }
}
