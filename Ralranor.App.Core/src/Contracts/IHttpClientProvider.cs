/*
 * Contract that supplies the HttpClient callers send their requests through.
 */
using System.Net.Http;

namespace Ralranor.App.Core.Contracts
{
    public interface IHttpClientProvider
    {
        HttpClient GetHttpClient();
    }
}
