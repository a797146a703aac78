namespace Ralranor.App.Module.Ticketing.ProductService
{
    /// <summary>
    /// The product presentation extensions.
    /// </summary>
    public static class ProductPresentationExtensions
    {
        /// <summary>
        /// The char to remove.
        /// </summary>
        private const string CharToRemove = "@";

        /// <summary>
        /// The remove reference char.
        /// </summary>
        /// <param name="stringValue">
        /// The value to check.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string RemoveReferenceChar(this string stringValue)
        {
            // Removes every "@" in the text, not only the first. A null input returns null.
            return stringValue?.Replace(CharToRemove, "");
        }
    }
}
