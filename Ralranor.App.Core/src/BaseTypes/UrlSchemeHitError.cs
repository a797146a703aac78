namespace Ralranor.App.Core.BaseTypes
{
    /// <summary>
    /// Errors of a url scheme hit
    /// </summary>
    public enum UrlSchemeHitError
    {
        /// <summary>
        /// No error
        /// </summary>
        NoError,
        /// <summary>
        /// No browser was found
        /// </summary>
        NoBrowserFound,
        /// <summary>
        /// Unknown error
        /// </summary>
        UnknownError,
        CancelWithoutError,
        // Name the web view task (011) reads a hit without error by.
        None = NoError
    }
}
