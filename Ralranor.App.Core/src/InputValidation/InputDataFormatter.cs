using System.Linq;
using System.Text;

namespace Ralranor.App.Core.InputValidation
{
    /// <summary>
    /// Rewrites text input while it is typed (the InputFormatter of a text input item).
    /// </summary>
    public static class InputDataFormatter
    {
        public enum UppercaseFormatterType
        {
            /// <summary>
            /// The first character is upper-cased, the rest stays as typed.
            /// </summary>
            FirstCharToUpper,

            /// <summary>
            /// Everything is upper-cased; characters other than letters, spaces and hyphens are
            /// dropped (a card holder's name).
            /// </summary>
            DELETE_UNSUPPORTED_CHARS,

            First = FirstCharToUpper,
            // Names the Dordalio brand (038) uses; aliases share the value of the member they name.
            All = FirstCharToUpper, firstChar = FirstCharToUpper
        }

        public static string UppercaseCharFormatter(string input, UppercaseFormatterType type)
        {
            if (string.IsNullOrEmpty(input))
            {
                return input;
            }

            if (type == UppercaseFormatterType.DELETE_UNSUPPORTED_CHARS)
            {
                return new string(input.ToUpperInvariant().Where(c => char.IsLetter(c) || c == ' ' || c == '-').ToArray());
            }

            return char.ToUpper(input[0]) + input.Substring(1);
        }

        /// <summary>
        /// Splits the text (without the dividers typed so far) into groups of the given sizes, the
        /// last size repeating, puts the divider between them and cuts the result at maxLength:
        /// sizes { 2, 2, 4 }, 10 and "." turn "01012000" into "01.01.2000".
        /// </summary>
        public static string GroupStringWithDivider(string input, int[] groups, int maxLength, string divider)
        {
            if (string.IsNullOrEmpty(input))
            {
                return input;
            }

            var rest = input.Replace(divider, "");
            var result = new StringBuilder();
            var groupIndex = 0;

            while (rest.Length > 0)
            {
                var size = groups[System.Math.Min(groupIndex, groups.Length - 1)];
                if (result.Length > 0)
                {
                    result.Append(divider);
                }

                result.Append(rest.Substring(0, System.Math.Min(size, rest.Length)));
                rest = rest.Length > size ? rest.Substring(size) : "";
                groupIndex++;
            }

            return result.Length > maxLength ? result.ToString(0, maxLength) : result.ToString();
        }
    }
}
