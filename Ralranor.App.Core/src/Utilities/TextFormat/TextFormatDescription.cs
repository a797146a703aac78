/*
 * Pairs a text format type with the token that marks it.
 */
namespace Ralranor.App.Core.Utilities.TextFormat
{
    public class TextFormatDescription
    {
        public TextFormatType Type { get; set; }
        public string IndicatorToken { get; set; }

    }
}
