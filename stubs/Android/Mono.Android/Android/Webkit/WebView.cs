// Stand-in for Mono.Android's Android.Webkit.WebView, WebSettings, WebViewClient and IWebResourceRequest (Android host; see README "Stand-ins").
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Android.Webkit {
	/// <summary>
	/// A web view keeps what it is asked to load, as its history, and its client; no page is
	/// fetched or shown, so no navigation of its own reaches the client.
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

		public virtual void LoadUrl (string url) => history.Add (url);

		public virtual void LoadDataWithBaseURL (string baseUrl, string data, string mimeType, string encoding, string historyUrl) => history.Add (data);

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

	/// <summary>Decides about navigations; by default the web view loads them itself.</summary>
	[Register ("android/webkit/WebViewClient", DoNotGenerateAcw = true)]
	public class WebViewClient : Java.Lang.Object {
		public virtual bool ShouldOverrideUrlLoading (WebView view, IWebResourceRequest request) => false;

		public virtual bool ShouldOverrideUrlLoading (WebView view, string url) => false;
	}
}
