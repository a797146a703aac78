/*
 * Serves one in-memory HTML string over a local HTTP listener on port 53000 for every host name.
 * The static listener is created once; a later call stops it and starts it again. The loop handles
 * requests until one whose URL ends with the document name gets the UTF-8 HTML, then ends with the
 * listener still running. Any exception is swallowed, and because the method is async void,
 * callers cannot await it.
 */
using System;
using System.Net;
using System.Text;

namespace Ralranor.App.Core.Services
{
	public static class HttpListenerService
	{
		public const string LocalCustomTabDocument = "test.html";

		public const int LocalPort = 53000;

		private static HttpListener _listener;

		public static async void StartServer(string htmlContent)
		{
			try
			{
				if (_listener == null)
				{
					_listener = new HttpListener();
					_listener.Prefixes.Add(string.Format("http://*:{0}/", LocalPort));
				}
				else
					_listener.Stop();

				_listener.Start();

				var done = false;

				while (!done)
				{
					var context = await _listener.GetContextAsync();

					if (context.Request.Url.ToString().EndsWith(LocalCustomTabDocument, StringComparison.Ordinal))
					{
						context.Response.ContentType = "text/html";

						var buffer = Encoding.UTF8.GetBytes(htmlContent);

						context.Response.OutputStream.Write(buffer, 0, buffer.Length);
						context.Response.OutputStream.Close();

						done = true;
					}
				}
			}
			catch
			{
			}
		}
	}
}
