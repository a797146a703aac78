namespace Ralranor.App.Module.Ticketing.ProductService
{
    using System;

    /// <summary>
    /// Product presentation util class.
    /// </summary>
    public static class ProductPresentationUtil
    {
        /// <summary>
        /// Remove able char, important for splitting.
        /// </summary>
        private const string RemovableCharacter = "~";

        /// <summary>
        /// Delimiter for text.
        /// </summary>
        private const char Delimiter = '#';

        /// <summary>
        /// The count of text sections delimited by delimiter char.
        /// </summary>
        /// <param name="text">
        /// The text.
        /// </param>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        public static int CountSubstrings(string text)
        {
            // The "~" characters are removed before splitting, so they never show up inside a
            // section. A null text throws.
            text = text.Replace(RemovableCharacter, "");
            // Text without "#" counts as 0, not 1. For example, "A#B" gives 2, "A" gives 0, and
            // "A#" gives 2 because the empty trailing section counts.
            if (text.Contains(Delimiter.ToString()))
            {
                var splitted = text.Split(Delimiter);
                return splitted.Length;
            }

            return 0;
        }

        /// <summary>
        /// The get text section substring.
        /// </summary>
        /// <param name="text">
        /// The text.
        /// </param>
        /// <param name="indexOfSubstring">
        /// The index of substring.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string GetSubstring(string text, int indexOfSubstring)
        {
            // Uses the same "~" removal and splitting as CountSubstrings, so the indexes match
            // between the two methods.
            text = text.Replace(RemovableCharacter, "");
            if (text.Contains(Delimiter.ToString()))
            {
                var splitted = text.Split(Delimiter);

                // An index past the end returns an empty string instead of throwing. A negative
                // index is not caught here and throws.
                if (splitted.Length <= indexOfSubstring)
                {
                    return string.Empty;
                }

                return splitted[indexOfSubstring];
            }

            // Text without "#" counts as one section at index 0. Every other index returns empty.
            if (indexOfSubstring != 0)
            {
                return string.Empty;
            }

            return text;
        }

        /// <summary>
        /// The remove delimiter, the delimiter is replaced by a space.
        /// </summary>
        /// <param name="text">
        /// The text where the delimiter is removed with replaced with a space.
        /// </param>
        /// <param name="insertNewLine">
        /// If true, then the delimiter is replaced by a new line character, else with space.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string RemoveDelimiter(string text, bool insertNewLine)
        {
            // A null text is returned as null.
            if (text != null)
            {
                if (text.Contains(Delimiter.ToString()))
                {
                    if (!insertNewLine)
                    {
                        // Without insertNewLine, each "#" becomes one space, so "A#B" gives "A B".
                        return text.Replace(Delimiter, ' ');
                    }

                    // With insertNewLine, each "#" becomes Environment.NewLine, which is "\r\n" or
                    // "\n" depending on the platform.
                    return text.Replace(Delimiter.ToString(), Environment.NewLine);
                }
            }

            return text;
        }

        /// <summary>
        /// Delimiter char and new line are removed.
        /// </summary>
        /// <param name="text">
        /// The text to trim.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string TrimProductName(string text)
        {
            // The pattern matches "~#~". A "#" without "~" on both sides is kept. For example,
            // "Tag~#~Ticket" gives "TagTicket" and "A#B" stays "A#B".
            var trimmedText = System.Text.RegularExpressions.Regex.Replace(text, $"[{RemovableCharacter}]{Delimiter}[{RemovableCharacter}]", "").Replace(Environment.NewLine, "");

            // Remove new lines in middle of text (windows \r\n, unix \n)
            trimmedText = System.Text.RegularExpressions.Regex.Replace(trimmedText, @"\r\n?|\n", "");
            // After this step, no line break of any style is left in the text.
            return trimmedText;
        }
    }
}
