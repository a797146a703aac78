/*
 * Extension methods that test a string for anything shaped like an angle-bracket tag, or reduce it
 * to ASCII letters and digits.
 */
using System.Text;
using System.Text.RegularExpressions;

namespace Ralranor.App.Core.Utilities
{
    public static class StringExtensions
    {
        private const string HtmlTagRegex = @"<[^>]+>";

        public static bool HasHtmlTags(this string value)
        {
            var regex = new Regex(HtmlTagRegex);
            return regex.IsMatch(value);
        }

        public static string RemoveSpecialCharacters(this string str)
        {
            var sb = new StringBuilder();
            foreach (var c in str)
                if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z'))
                    sb.Append(c);
            return sb.ToString();
        }

    }
}
