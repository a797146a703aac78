/*
 * Returns the one HttpClient given to the constructor, so every caller shares that instance and
 * its settings.
 */
using System.Net.Http;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Core.Droid.Services
{
    public class AndroidHttpClientProvider : IHttpClientProvider
    {
        private readonly HttpClient _httpclient;

        public AndroidHttpClientProvider(HttpClient httpclient)
        {
            this._httpclient = httpclient;
        }

        public HttpClient GetHttpClient()
        {
            return this._httpclient;
        }
    }
}
