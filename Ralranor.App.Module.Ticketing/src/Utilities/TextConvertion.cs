/*
 * Expands street and square abbreviations in descriptions and shortens them back; null passes
 * through both methods unchanged.
 */
namespace Ralranor.App.Module.Ticketing.Utilities
{
    public static class TextConvertion
    {
        public static string CleanUpDescription(string rawDescription)
        {
            if (rawDescription != null)
            {
                // Replace is ordinal and case-sensitive, and it also matches inside words, so
                // "Hauptstr. 5" becomes "Hauptstraße 5".
                rawDescription = rawDescription.Replace("pl.", "platz");
                rawDescription = rawDescription.Replace("str.", "straße");
                rawDescription = rawDescription.Replace("Str.", "Straße");
                rawDescription = rawDescription.Replace("/", "/"); // For different encodings of the character /
            }

            return rawDescription;
        }

        public static string ReverseDescription(this string rawDescription)
        {
            if (rawDescription != null)
            {
                // This is not an exact inverse: text that already held the full word is shortened
                // too, so "Marktplatz" becomes "Marktpl.".
                rawDescription = rawDescription.Replace("platz", "pl.");
                rawDescription = rawDescription.Replace("straße", "str.");
                rawDescription = rawDescription.Replace("Straße", "Str.");
                rawDescription = rawDescription.Replace("/", "/"); // For different encodings of the character /
            }

            return rawDescription;
        }
    }
}
