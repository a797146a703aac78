/*
 * Builds a styled text input whose colors and style come from the constructor arguments first,
 * then from services registered on the app, and finally from the built-in defaults. It adds
 * optional images for an extra action and for showing or hiding a password. The password hints are
 * fixed text resources. The Text setter updates HasAdditionalAction, so the extra action is only
 * offered when there is text and an action image is set.
 */
using Ralranor.App.Common.Models;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;
using Ralranor.App.Common.Theme;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Common.MenuItems
{
    public class StyledTextInputMenuItem : TextInputItem, IStyledMenuItem<SimpleTextInputColorsModel>
    {
        public SimpleTextInputColorsModel Colors { get; set; }
        public TextInputStyleModel Style { get; set; }

        /// <summary>
        /// Because ?? short-circuits, coreApp is only used when colors or style is null. If both
        /// are given, coreApp is never dereferenced.
        /// </summary>
        public StyledTextInputMenuItem(ICoreApp coreApp, SimpleTextInputColorsModel colors = null, TextInputStyleModel style = null)
        {
            // If colors is null and no SimpleTextInputColorsModel service is registered, the
            // default is used. The same chain applies to Style below.
            Colors = colors ?? coreApp.GetService<SimpleTextInputColorsModel>() ?? SimpleTextInputColorsModel.DEFAULT;
            Style = style ?? coreApp.GetService<TextInputStyleModel>() ?? TextInputStyleModel.DEFAULT;
            // The extra action starts off hidden. Only a later text change can turn it on.
            HasAdditionalAction = false;
        }

        public IColor BackgroundColor
        {
            get
            {
                return Colors.BackgroundColor;
            }
        }

        public IColor TextFieldTextColor
        {
            get
            {
                return Colors.TextFieldTextColor;
            }
        }

        public IColor TextFieldBackgroundColor
        {
            get
            {
                return Colors.TextFieldBackgroundColor;
            }
        }

        public IColor HeaderTextColor
        {
            get
            {
                return Colors.HeaderTextColor;
            }
        }

        public IColor ErrorTextColor
        {
            get
            {
                return Colors.ErrorTextColor;
            }
        }

        public IColor TextFieldUnderlineColor
        {
            get
            {
                return Colors.TextFieldUnderlineColor;
            }
        }

        public IColor TextFieldUnderlineInactiveColor
        {
            get
            {
                return Colors.TextFieldUnderlineInactiveColor;
            }
        }

        public IImage AdditionalActionImage
        {
            get
            {
                return Get<IImage>();
            }
            set
            {
                Set(value);
            }
        }

        public IImage ShowPasswordImage
        {
            get
            {
                return Get<IImage>();
            }
            set
            {
                Set(value);
            }
        }
        public IImage HidePasswordImage
        {
            get
            {
                return Get<IImage>();
            }
            set
            {
                Set(value);
            }
        }
        /// <summary>
        /// Both password hints are read-only and always return the same ticketing text resources.
        /// </summary>
        public ITextResource ShowPasswordImageHint
        {
            get
            {
                return Ralranor.App.Module.Ticketing.Text.ICON_SHOW_PASSWORD_HINT;
            }
        }
        public ITextResource HidePasswordImageHint
        {
            get
            {
                return Ralranor.App.Module.Ticketing.Text.ICON_HIDE_PASSWORD_HINT;
            }
        }

        public bool HasAdditionalAction
        {
            get
            {
                return Get<bool>();
            }
            set
            {
                Set(value);
            }
        }

        /// <summary>
        /// The base value is updated before the check. HasAdditionalAction is only recalculated
        /// when the new text differs from the old text.
        /// </summary>
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                var oldVal = base.Text;
                base.Text = value;
                // The string comparison is by value, so setting the same text again leaves
                // HasAdditionalAction as it is. Setting AdditionalActionImage also does not update
                // the flag until the text changes.
                if (value != oldVal)
                {
                    // Example: with an image set, changing "" to "a" gives true, and changing "a"
                    // to "  " gives false. Without an image the result is always false.
                    HasAdditionalAction = !string.IsNullOrWhiteSpace(value) && AdditionalActionImage != null;
                }
            }
        }
    }
}
