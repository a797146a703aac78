/*
 * Hosts a WebViewTask activity that loads the view model's content either as content or as a link.
 * It waits until the web view's client intercepts a URL load and passes that result to the view
 * model. Initialisation is tried from OnCreate and again on every resume, and a flag makes the
 * content load only once. The file also defines a plain WebView that loads a login page and
 * reports, through WebWithRedirectViewClient, any navigation whose URL begins with a given
 * redirect URI.
 */
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using Java.Interop;
using Java.Util;
using System;
using Ralranor.App.Core.Droid.Architecture;
using Ralranor.App.Core.WebView;
using Ralranor.Api.Core.Extensions;

namespace Ralranor.App.Common.Droid.Views
{
    [Activity(ConfigurationChanges = ConfigChanges.UiMode, Theme = "@style/Theme.AppCompat.Light", LaunchMode = LaunchMode.SingleTask, ScreenOrientation = ScreenOrientation.Portrait)]
    public class WebViewTaskView : ViewModelActivityBase<IWebViewTaskViewModel>
    {
        private Core.Droid.Widget.WebViewTask _webViewTask;
        /// <summary>
        /// Set once content has been loaded, so later resumes skip loading. It stays false when the
        /// view or the content is missing, which lets a later resume try again.
        /// </summary>
        private bool _webViewTaskInitialized;

        protected override int LayoutId => GetLayoutId();

        /// <summary>
        /// OnCreate returns at the first await, and the rest of initialisation, including the wait
        /// for the intercepted URL, continues afterwards.
        /// </summary>
        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            await InitializeWebViewTask();
        }

        private async Task InitializeWebViewTask()
        {
            if (!_webViewTaskInitialized)
            {
                _webViewTask = FindViewById<Core.Droid.Widget.WebViewTask>(Resource.Id.WebViewTask);

                if (_webViewTask != null)
                {
                    // Empty or whitespace content, or a null view model, leaves the web view
                    // uninitialised.
                    if (!string.IsNullOrWhiteSpace(ViewModel?.Content))
                    {
                        _webViewTask.Settings.JavaScriptEnabled = true;
                        _webViewTask.Settings.JavaScriptCanOpenWindowsAutomatically = true;

                        // When ContentIsLink is false, Content is passed in as content; when true,
                        // it is loaded as a URL. A null UrlList becomes an empty list.
                        if (ViewModel.ContentIsLink == false)
                        {
                            _webViewTask.Initialize(content: ViewModel.Content, urlList: ViewModel.UrlList ?? new System.Collections.Generic.List<string>());
                        }
                        else
                        {
                            _webViewTask.InitializeWithLink(url: ViewModel.Content, urlList: ViewModel.UrlList ?? new System.Collections.Generic.List<string>());
                        }
                        // The flag is set before the await, so the OnResume that follows OnCreate
                        // does not load the content a second time while this wait is pending.
                        _webViewTaskInitialized = true;
                        // Suspends until the client's task completes, which can be long after the
                        // page has opened.
                        var result = await _webViewTask.BindingWebViewClient.InterceptUrlLoadingTcs.Task;
                        await ViewModel.WebViewTaskResult(result);
                    }
                }
            }
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Starts the check without awaiting it and passes along the app log when one exists.
            InitializeWebViewTask().DoNotWait(CoreMainActivity.CoreApp?.AppLog);
        }

        protected override void OnInitializeView()
        {
            InitializeToolbar(isBackButtonEnabled: true);
        }

        protected override void OnViewModelUpdate(string propertyChanged)
        {
        }

        public override void BackPressed()
        {
            // Back first walks the web view's history, and the activity is closed only when there
            // is no earlier page to return to.
            if (_webViewTask.CanGoBack())
            {
                _webViewTask.GoBack();
            }
            else
            {
                base.BackPressed();
            }
        }
    }

    public class WebWithRedirectView : Android.Webkit.WebView
    {
        protected WebWithRedirectView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public WebWithRedirectView(Android.Content.Context context) : base(context)
        {
        }

        public WebWithRedirectView(Android.Content.Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public WebWithRedirectView(Android.Content.Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public WebWithRedirectView(Android.Content.Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        private WebWithRedirectViewClient WebWithRedirectViewClient { get; set; }

        /// <summary>
        /// Loads the login page and installs a client that gives loginResultAction the full URI of
        /// the first matching redirect, including any query.
        /// </summary>
        public void Initialize(Uri loginUri, Uri redirectUri, Action<System.Uri> loginResultAction)
        {
            LoadUrl(loginUri.AbsoluteUri);

            WebWithRedirectViewClient = new WebWithRedirectViewClient(redirectUri, loginResultAction);
            SetWebViewClient(WebWithRedirectViewClient);
        }
    }

    public class WebWithRedirectViewClient : WebViewClient
    {
        private readonly Uri _redirectUri;
        private readonly Action<Uri> _redirectResultAction;

        public WebWithRedirectViewClient(Uri redirectUri, Action<Uri> redirectResultAction)
        {
            this._redirectUri = redirectUri;
            this._redirectResultAction = redirectResultAction;
        }


        public override bool ShouldOverrideUrlLoading(Android.Webkit.WebView view, IWebResourceRequest request)
        {
            // A prefix match on the absolute URI, so a query or fragment after the redirect
            // address still matches. Returning true stops the web view from loading that URL
            // itself.
            if (request.Url.ToString().StartsWith(_redirectUri.AbsoluteUri))
            {
                _redirectResultAction(new Uri(request.Url.ToString()));
                return true;
            }

            return base.ShouldOverrideUrlLoading(view, request);
        }

        public override bool ShouldOverrideUrlLoading(Android.Webkit.WebView view, string url)
        {
            // Same check for the string overload, which WebView calls on API levels before 24.
            if (url.StartsWith(_redirectUri.AbsoluteUri))
            {
                _redirectResultAction(new Uri(url));
                return true;
            }

            return base.ShouldOverrideUrlLoading(view, url);
        }
    }
}
