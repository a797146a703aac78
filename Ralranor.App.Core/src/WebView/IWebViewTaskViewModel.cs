/*
 * Contract for a web view task view model: Setup takes content, a title, a URL list and whether
 * the content is a link, and WebViewTaskResult takes a result asynchronously, while Result is
 * exposed read-only.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Core.WebView
{
    public interface IWebViewTaskViewModel : IViewModel, INotifyPropertyChanged, IBackableViewModel
    {
        string Content { get; set; }
        List<string> UrlList { get; set; }
        bool ContentIsLink { get; set; }

        WebViewResult Result { get;}

        /// <summary>
        /// contentIsLink defaults to false, so callers with plain content may omit it.
        /// </summary>
        void Setup(string content, ITextResource title, List<string> urlList, bool contentIsLink = false);
        Task WebViewTaskResult(WebViewResult result);
    }
}
