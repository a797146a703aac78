using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Core.Contracts
{
    /// <summary>
    /// Unknown covers outcomes that match none of the other states.
    /// </summary>
    public enum WebViewResultStatus
    {
        Success,
        Failed,
        NoBrowserFound,
        Canceled,
        Unknown,
        Cancel,
        Error,
        // Name the LogPay app provider (028) checks when the web view cannot open the URL; alias of it.
        FailedToOpenUrl = NoBrowserFound
    }

    public interface IWebViewTask
    {
        /// <summary>
        /// Called with the full URL whenever navigation hits one of the redirect schemes.
        /// </summary>
        Action<string> UrlSchemeHitAction {get;}
        /// <summary>
        /// A redirect to this scheme ends the web view with Success; the error and cancel schemes
        /// map to Failed and Canceled.
        /// </summary>
        string RedirectSuccessfullScheme { get; }
        string RedirectErrorScheme { get; }
        string RedirectCancelScheme { get; } 
        Task<WebViewResult> OpenWebContent(string htmlContent, ITextResource browserTitle, List<string> urlList);
        /// <summary>
        /// When externalBrowser is true and no browser exists, the result is NoBrowserFound.
        /// </summary>
        Task<WebViewResult> OpenUrl(string url, ITextResource browserTitle, List<string> urlList, bool externalBrowser);
    }
}
