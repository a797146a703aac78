namespace Ralranor.App.Core.Contracts
{
    using System;
    using System.Threading.Tasks;
    using BaseTypes;

    /// <summary>
    /// Service for navigating thrugh an external browser
    /// </summary>
    public interface IExternalBrowserService
    {
        /// <summary>
        /// Shows the browser
        /// </summary>
        /// <param name="url">Url.</param>
        Task ShowBrowser(string url);

        /// <summary>
        /// Shows the browser
        /// </summary>
        /// <param name="url">Url.</param>
        /// <param name="checkUrl">Function to check the returned URL.</param>
        Task<UrlSchemeHitEventArgs> ShowBrowser(string url, Func<string, bool> checkUrl);
    }
}
