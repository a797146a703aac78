/*
 * Declares an asynchronous load of a URL that yields a response and an error together, optionally
 * sending an authorization header.
 */
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace Ralranor.App.Module.VasWebApi.Contracts
{
    public interface IHtmlLoader<TResponse, TError>
    where TResponse: class
    where TError : class
    {
        Task<(TResponse, TError)> LoadHtml(string requestUrl, AuthenticationHeaderValue headerValue = null);
    }
}
