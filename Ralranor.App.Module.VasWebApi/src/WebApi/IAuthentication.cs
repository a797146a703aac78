using System.Net.Http.Headers;

namespace Ralranor.App.Module.VasWebApi.WebApi
{
    /// <summary>
    ///     Usage of AuthenticationHeaderValue for String Token
    /// </summary>
    public interface IAuthentication
    {
        /// <summary>
        /// Token and ApiKey are kept separately from the header value that is actually sent.
        /// </summary>
        string Token { get; set; }
        string ApiKey { get; set; }

        AuthenticationHeaderValue AuthenticationHeaderValue { get; set; }

        /// <summary>
        /// Lets callers check for credentials before sending an authenticated request.
        /// </summary>
        bool HasAuthenticationSet { get; }
    }
}
