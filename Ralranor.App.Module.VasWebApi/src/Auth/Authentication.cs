/*
 * Holds what a caller can authenticate with: a token, an API key or a ready-made authorization
 * header.
 */
using System.Net.Http.Headers;
using Ralranor.App.Module.VasWebApi.WebApi;

namespace Ralranor.App.Module.VasWebApi.Auth
{
    public class Authentication : IAuthentication
    {
        public Authentication()
        {
        }

        public string Token { get; set; }

        public string ApiKey { get; set; }

        public AuthenticationHeaderValue AuthenticationHeaderValue { get; set; }

        /// <summary>
        /// ApiKey alone does not count as set; only Token or the header does.
        /// </summary>
        public bool HasAuthenticationSet => Token != null || AuthenticationHeaderValue != null;
    }
}
