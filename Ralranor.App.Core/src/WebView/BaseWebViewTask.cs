/*
 * Opens HTML content or a URL and turns the outcome into a WebViewResult. For in-app requests,
 * CreateViewModel builds a view model, the presenter shows it as a dialog, and its Result is read
 * once that call completes. A missing Result becomes a Cancel error. External requests go to the
 * browser service with a prefix test built from urlList. The response it returns is sorted into
 * success, error or cancel by its error code and URL prefix. The redirect scheme values are copied
 * from WebViewTaskConfig at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Core.WebView
{
    public class BaseWebViewTask : IWebViewTask
    {
        private readonly IPresenter _presenter;
        private readonly IExternalBrowserService _browserService;
        private readonly IServiceProvider _serviceProvider;

        /// <summary>
        /// Use ioc to register BaseWebViewTask
        /// </summary>
        public BaseWebViewTask(IServiceProvider serviceProvider, IPresenter presenter, IExternalBrowserService externalBrowserService, WebViewTaskConfig webViewTaskConfig)
        {
            _serviceProvider = serviceProvider;
            _presenter = presenter;
            _browserService = externalBrowserService;
            RedirectSuccessfullScheme = webViewTaskConfig.RedirectSuccessfullScheme;
            RedirectErrorScheme = webViewTaskConfig.RedirectErrorScheme;
            RedirectCancelScheme = webViewTaskConfig.RedirectCancelScheme;
        }

        public Action<string> UrlSchemeHitAction { get; }

        public string RedirectSuccessfullScheme { set; get; }
        public string RedirectErrorScheme { set; get; }
        public string RedirectCancelScheme { set; get; }

        /// <summary>
        /// This resolves the view model from the service provider and fills it; subclasses can
        /// override it to supply another model. contentIsLink marks the content as a URL rather
        /// than HTML.
        /// </summary>
        protected virtual IWebViewTaskViewModel CreateViewModel(string htmlContent, ITextResource browserTitle, List<string> urlList, bool contentIsLink = false)
        {
            var vm = _serviceProvider.GetService<IWebViewTaskViewModel>();
            vm.Setup(htmlContent, browserTitle, urlList, contentIsLink);
            return vm;
        }

        public async Task<WebViewResult> OpenWebContent(string htmlContent, ITextResource browserTitle, List<string> urlList)
        {
            var webViewTaskVm = CreateViewModel(htmlContent, browserTitle, urlList);

            await _presenter.PresentDialogAsync(webViewTaskVm);

            // A null Result, as when the dialog's back command dismisses it, is reported as a
            // Cancel error with an empty response.
            var webViewTaskResult = webViewTaskVm.Result ?? WebViewResult.CreateError(string.Empty, WebViewResultStatus.Cancel);

            return webViewTaskResult;
        }

        public async Task<WebViewResult> OpenUrl(string url, ITextResource browserTitle, List<string> urlList, bool externalBrowser)
        {
            if (!externalBrowser)
            {
                var webViewTaskVm = CreateViewModel(url, browserTitle, urlList, true);

                await _presenter.PresentDialogAsync(webViewTaskVm);

                var webViewTaskResult = webViewTaskVm.Result ?? WebViewResult.CreateError(string.Empty, WebViewResultStatus.Cancel);

                return webViewTaskResult;
            }
            else
            {
                // The predicate is true for any URL that begins, by ordinal comparison, with one
                // of the urlList entries.
                var webViewTaskResult = await _browserService.ShowBrowser(url, arg => urlList.Any(a => arg.StartsWith(a, StringComparison.Ordinal)));

                if (webViewTaskResult != null)
                {
                    if (webViewTaskResult.Error == Core.BaseTypes.UrlSchemeHitError.None)
                    {
                        if (webViewTaskResult.FullResponse.StartsWith(urlList[0], StringComparison.Ordinal))
                            return WebViewResult.CreateSuccess(webViewTaskResult.FullResponse);
                        if (webViewTaskResult.FullResponse.StartsWith(urlList[1], StringComparison.Ordinal))
                            return WebViewResult.CreateError(webViewTaskResult.FullResponse, WebViewResultStatus.Error);
                        return WebViewResult.CreateError(webViewTaskResult.FullResponse);
                    }

                    // CancelWithoutError maps to Cancel. Every other error code falls through to
                    // an error that carries the response.
                    if (webViewTaskResult.Error == Core.BaseTypes.UrlSchemeHitError.CancelWithoutError)
                    {
                        return WebViewResult.CreateError(webViewTaskResult.FullResponse, WebViewResultStatus.Cancel);
                    }

                    return WebViewResult.CreateError(webViewTaskResult.FullResponse);
                }

                // A null browser result yields an error with an empty response.
                return WebViewResult.CreateError(string.Empty);
            }
        }
    }
}
