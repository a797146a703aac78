/*
 * Defines the colours of a simple text input: the text field's text, placeholder, background,
 * highlighted background, border and underlines, plus header, header shadow, error, divider and
 * additional-action image colours. DEFAULT keeps the simple-input palette, while ENQUIRY swaps
 * most of them for the enquiry palette.
 */
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Common.Theme;

namespace Ralranor.App.Common.Models
{
    public class SimpleTextInputColorsModel : MenuItemColorsModel
    {
        public static SimpleTextInputColorsModel DEFAULT = new SimpleTextInputColorsModel();
        /// <summary>
        /// Of its eleven overrides, only the field background, highlighted background and border
        /// get their own colours; the other eight, including the header shadow, all use the enquiry
        /// field text colour. BackgroundColor keeps the constructor's value and
        /// AdditionalActionImageColor keeps its default.
        /// </summary>
        public static SimpleTextInputColorsModel ENQUIRY = new SimpleTextInputColorsModel
        {
            TextFieldBackgroundColor = CommonColor.TextInputWidgetEnquiryTextFieldBackground,
            TextFieldHighlightedBackgroundColor = CommonColor.TextInputWidgetEnquiryTextFieldHighlightedBackground,
            TextFieldBorderColor = CommonColor.TextInputWidgetEnquiryTextFieldBorder,
            TextFieldTextColor = CommonColor.TextInputWidgetEnquiryTextFieldText,
            PlaceholderTextColor = CommonColor.TextInputWidgetEnquiryTextFieldText,
            HeaderShadowColor = CommonColor.TextInputWidgetEnquiryTextFieldText,
            HeaderTextColor = CommonColor.TextInputWidgetEnquiryTextFieldText,
            TextFieldUnderlineColor = CommonColor.TextInputWidgetEnquiryTextFieldText,
            DividerColor = CommonColor.TextInputWidgetEnquiryTextFieldText,
            TextFieldUnderlineInactiveColor = CommonColor.TextInputWidgetEnquiryTextFieldText,
            ErrorTextColor = CommonColor.TextInputWidgetEnquiryTextFieldText
        };
        
        public IColor PlaceholderTextColor { get; set; } = CommonColor.SimpleTextInputPlaceholderText;
        public IColor TextFieldTextColor { get; set; } = CommonColor.SimpleTextInputTextFieldText;
        public IColor TextFieldBackgroundColor { get; set; } = CommonColor.SimpleTextInputTextFieldBackground;
        public IColor TextFieldHighlightedBackgroundColor { get; set; } = CommonColor.SimpleTextInputTextFieldHighlightedBackground;
        public IColor TextFieldBorderColor { get; set; } = CommonColor.SimpleTextInputTextFieldBorder;
        public IColor HeaderTextColor { get; set; } = CommonColor.SimpleTextInputHeaderText;
        /// <summary>
        /// No initializer, so HeaderShadowColor is null in DEFAULT and in any new instance; of the
        /// two shared instances, only ENQUIRY sets it.
        /// </summary>
        public IColor HeaderShadowColor { get; set; }
        public IColor ErrorTextColor { get; set; } = CommonColor.SimpleTextInputErrorText;
        public IColor TextFieldUnderlineColor { get; set; } = CommonColor.SimpleTextInputTextFieldUnderline;
        /// <summary>
        /// ENQUIRY gives this the same colour as TextFieldUnderlineColor, so the active and
        /// inactive underlines look the same there.
        /// </summary>
        public IColor TextFieldUnderlineInactiveColor { get; set; } = CommonColor.SimpleTextInputTextFieldUnderlineInactive;
        public IColor AdditionalActionImageColor { get; set; } = CommonColor.SimpleTextInputAdditionalActionImage;
        public IColor DividerColor { get; set; } = CommonColor.SimpleTextInputDivider;

        public SimpleTextInputColorsModel()
        {
            BackgroundColor = CommonColor.SimpleTextInputBackground;
        }
    }
}
