using Ralranor.App.Common.Models;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Common.MenuItems
{
    /// <summary>
    /// A styled header that adds a center button, with its own button colors and style, a command,
    /// a title and a text size.
    /// </summary>
    public class StyledTwoButtonHeaderMenuItem : StyledHeaderMenuItem
    {        
        public ButtonColorsModel ButtonColors { get; set; }
        public ButtonStyleModel ButtonStyle { get; set; }

        /// <summary>
        /// The header colors go to the base class, which can fall back to a default. The button
        /// colors and button style are stored exactly as given and get no fallback here.
        /// </summary>
        public StyledTwoButtonHeaderMenuItem(ButtonColorsModel buttonColors, ButtonStyleModel buttonStyle, HeaderItemColorsModel colors = null) : base(colors)
        {
            ButtonColors = buttonColors;
            ButtonStyle = buttonStyle;
        }

        /// <summary>
        /// The command, the title and the text size are kept in the item's Get/Set property store,
        /// so they can be changed after construction.
        /// </summary>
        public ICommand CenterButtonCommand
        {
            get
            {
                return Get<ICommand>();
            }
            set
            {
                Set(value);
            }
        }

        public string CenterButtonTitle
        {
            get
            {
                return Get<string>();
            }
            set
            {
                Set(value);
            }
        }

        public float ButtonTextSize
        {
            get
            {
                return Get<float>();
            }
            set
            {
                Set(value);
            }
        }
    }
}
