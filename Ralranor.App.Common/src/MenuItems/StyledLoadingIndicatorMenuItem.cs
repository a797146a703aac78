/*
 * Adds a color model to a loading indicator item and passes its background and content colors to
 * the view. When no colors are given, the default loading indicator colors are used instead.
 */
using Ralranor.App.Common.Models;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;

namespace Ralranor.App.Common.MenuItems
{
    public class StyledLoadingIndicatorMenuItem : LoadingIndicatorItem, IStyledMenuItem<LoadingIndicatorItemColorsModel>
    {
        public LoadingIndicatorItemColorsModel Colors { get; set; }

        public StyledLoadingIndicatorMenuItem(LoadingIndicatorItemColorsModel colors = null) : base()
        {
            Colors = colors ?? LoadingIndicatorItemColorsModel.DEFAULT;
        }

        /// <summary>
        /// The getters read from Colors on every call, so replacing the model changes what the view
        /// receives.
        /// </summary>
        public IColor BackgroundColor
        {
            get
            {
                return Colors.BackgroundColor;
            }
        }

        public IColor ContentColor
        {
            get
            {
                return Colors.ContentColor;
            }
        }
    }
}
