/*
 * Hosts a web view that opens the view model's start URI and is given its redirect URI. When the
 * web view reports a redirect result through the callback, the result is stored on the view model
 * and BackCommand runs, if it is set. The back button first walks the web history.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Ralranor.App.Norravia.ViewModels;
using Ralranor.App.Common.Droid.Views;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Droid.Architecture;

namespace Ralranor.App.Norravia.Droid.Views
{
    [Activity(LaunchMode = LaunchMode.SingleTask, Theme = "@style/theme_activity_translucent", ConfigurationChanges = Android.Content.PM.ConfigChanges.UiMode)]
    public class NorraviaWebWithRedirectView : ViewModelActivityBase<INorraviaWebViewWithRedirectModel>
    {
        private WebWithRedirectView _webView;

        protected override int LayoutId => Resource.Layout.view_web_with_redirect;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            _webView = FindViewById<WebWithRedirectView>(Resource.Id.webview);
            _webView.Settings.JavaScriptEnabled = true;
            // JavaScript may run, but it cannot open new windows on its own.
            _webView.Settings.JavaScriptCanOpenWindowsAutomatically = false;

            _webView.Initialize(ViewModel.StartUri, 
                                ViewModel.RedirectUri,
                                redirectResult => 
                                {
                                   ViewModel.RedirectResult = redirectResult;
                                   ViewModel.BackCommand?.Execute();
                                });
        }

        protected override void OnInitializeView()
        {
            InitializeToolbar(true);
        }

        protected override void OnViewModelUpdate(string propertyChanged)
        {

        }

        public override void BackPressed()
        {
            // Back steps through pages visited in the web view and leaves the activity only once
            // there is no history left.
            if (_webView.CanGoBack())
            {
                _webView.GoBack();
            }
            else
            {
                base.BackPressed();
            }
        }
    }
}
