using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Webkit;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Core.Droid.Widget
{
    /// <summary>
    /// Web view of a web view task: it shows the task's markup or link, and its client ends the
    /// task on the first navigation to one of the task's URLs.
    /// </summary>
    public class WebViewTask : Android.Webkit.WebView
    {
        protected WebViewTask(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public WebViewTask(Context context) : base(context)
        {
        }

        public WebViewTask(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public BindingWebViewClient BindingWebViewClient { get; private set; }

        public void Initialize(string content, List<string> urlList)
        {
            SetClient(urlList);
            LoadDataWithBaseURL(null, content, "text/html", "utf-8", null);
        }

        public void InitializeWithLink(string url, List<string> urlList)
        {
            SetClient(urlList);
            LoadUrl(url);
        }

        private void SetClient(List<string> urlList)
        {
            BindingWebViewClient = new BindingWebViewClient(urlList);
            SetWebViewClient(BindingWebViewClient);
        }
    }

    /// <summary>
    /// Ends the web view task on the first navigation whose URL starts with one of the task's URLs:
    /// the first URL of the list is the success, the second the error; a URL that matches neither
    /// first entry is an error too. The web view does not load that URL.
    /// </summary>
    public class BindingWebViewClient : WebViewClient
    {
        private readonly List<string> _urlList;

        public BindingWebViewClient(List<string> urlList)
        {
            _urlList = urlList ?? new List<string>();
        }

        public TaskCompletionSource<WebViewResult> InterceptUrlLoadingTcs { get; } = new TaskCompletionSource<WebViewResult>();

        public override bool ShouldOverrideUrlLoading(Android.Webkit.WebView view, IWebResourceRequest request)
        {
            return Intercept(request?.Url?.ToString()) || base.ShouldOverrideUrlLoading(view, request);
        }

        public override bool ShouldOverrideUrlLoading(Android.Webkit.WebView view, string url)
        {
            return Intercept(url) || base.ShouldOverrideUrlLoading(view, url);
        }

        private bool Intercept(string url)
        {
            if (url == null || !_urlList.Any(prefix => url.StartsWith(prefix, StringComparison.Ordinal)))
            {
                return false;
            }

            var result = url.StartsWith(_urlList[0], StringComparison.Ordinal)
                ? WebViewResult.CreateSuccess(url)
                : WebViewResult.CreateError(url);
            InterceptUrlLoadingTcs.TrySetResult(result);
            return true;
        }
    }
}
