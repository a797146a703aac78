// Stand-in for Mono.Android's Android.Webkit.WebView, WebSettings, WebViewClient and IWebResourceRequest (Android host; see README "Stand-ins").
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Android.Webkit {
	/// <summary>
	/// A web view keeps what it is asked to load, as its history, and its client. An http(s) URL is
	/// loaded as Android does: later (once the view is in its window, so the screen that asked has
	/// been made and its client set), on its own task, without following redirects itself; each
	/// redirect goes to the client on the UI thread and is loaded only if the client does not take
	/// it. A page that answers 200 is the shown page. Nothing is drawn and no script runs.
	/// </summary>
	[Register ("android/webkit/WebView", DoNotGenerateAcw = true)]
	public class WebView : FrameLayout {
		readonly List<string> history = new List<string> ();

		protected WebView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		public WebView (Context context) : base (context) {}
		public WebView (Context context, IAttributeSet attrs) : base (context, attrs) {}
		public WebView (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) {}
		public WebView (Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base (context, attrs, defStyleAttr, defStyleRes) {}

		public virtual WebSettings Settings { get; } = new WebSettings ();

		public virtual WebViewClient WebViewClient { get; private set; }

		/// <summary>The page shown: a URL, or the markup loaded as data.</summary>
		public virtual string Url => history.Count > 0 ? history [history.Count - 1] : null;

		public virtual void SetWebViewClient (WebViewClient client) => WebViewClient = client;

		public virtual void LoadUrl (string url)
		{
			int entry;
			lock (history) {
				history.Add (url);
				entry = history.Count - 1;
			}
			Task.Run (() => Load (url, entry));
		}

		static readonly HttpClient http = new HttpClient (new HttpClientHandler { AllowAutoRedirect = false }) { Timeout = TimeSpan.FromSeconds (30) };

		readonly TaskCompletionSource<bool> attached = new TaskCompletionSource<bool> (TaskCreationOptions.RunContinuationsAsynchronously);

		internal override void DispatchAttachedToWindow ()
		{
			base.DispatchAttachedToWindow ();
			attached.TrySetResult (true);
		}

		async Task Load (string url, int entry)
		{
			await attached.Task;
			for (var hops = 0; hops < 20 && System.Uri.TryCreate (url, UriKind.Absolute, out var uri) && uri.Scheme.StartsWith ("http"); hops++) {
				HttpResponseMessage response;
				try {
					response = await http.GetAsync (uri);
				} catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException) {
					return;
				}
				using (response) {
					var status = (int) response.StatusCode;
					if (status >= 300 && status < 400 && response.Headers.Location != null) {
						url = new System.Uri (uri, response.Headers.Location).AbsoluteUri;
						var request = new WebResourceRequest (Android.Net.Uri.Parse (url));
						var taken = false;
						void Ask () => taken = WebViewClient?.ShouldOverrideUrlLoading (this, request) == true;
						if (Context is Activity activity)
							activity.RunOnUiThread (Ask);
						else
							Ask ();
						if (taken)
							return;
					} else {
						if (status == 200)
							lock (history)
								if (entry < history.Count)
									history [entry] = url;
						return;
					}
				}
			}
		}

		public virtual void LoadDataWithBaseURL (string baseUrl, string data, string mimeType, string encoding, string historyUrl)
		{
			lock (history)
				history.Add (data);
		}

		public virtual bool CanGoBack () => history.Count > 1;

		public virtual void GoBack ()
		{
			if (CanGoBack ())
				history.RemoveAt (history.Count - 1);
		}
	}

	[Register ("android/webkit/WebSettings", DoNotGenerateAcw = true)]
	public class WebSettings : Java.Lang.Object {
		public virtual bool JavaScriptEnabled { get; set; }

		public virtual bool JavaScriptCanOpenWindowsAutomatically { get; set; }
	}

	[Register ("android/webkit/WebResourceRequest", "", "Android.Webkit.IWebResourceRequestInvoker")]
	public interface IWebResourceRequest : IJavaObject {
		Android.Net.Uri Url { get; }
	}

	/// <summary>A navigation the web view asks its client about.</summary>
	sealed class WebResourceRequest : Java.Lang.Object, IWebResourceRequest {
		public WebResourceRequest (Android.Net.Uri url) { Url = url; }

		public Android.Net.Uri Url { get; }
	}

	/// <summary>Decides about navigations; by default the web view loads them itself.</summary>
	[Register ("android/webkit/WebViewClient", DoNotGenerateAcw = true)]
	public class WebViewClient : Java.Lang.Object {
		public virtual bool ShouldOverrideUrlLoading (WebView view, IWebResourceRequest request) => false;

		public virtual bool ShouldOverrideUrlLoading (WebView view, string url) => false;
	}
}
