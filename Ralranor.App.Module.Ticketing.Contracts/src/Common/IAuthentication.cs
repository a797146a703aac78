using System.Net.Http.Headers;

namespace Ralranor.App.Module.Ticketing.Contracts.Common
{
    /// <summary>
    /// Used to configure requests with authentications.
    /// The 'AuthenticationHeaderValue' property can be set as long as no authentication information was provided via IAuthentication. In this case an exception will be thrown.
    /// </summary>
    public interface IAuthentication : Ralranor.App.Module.VasWebApi.WebApi.IAuthentication
    {
        string Token { get; set; }

        string ApiKey { get; set; }

        /// <summary>
        /// Setting this while Token or ApiKey is already set throws, so set only one form of
        /// authentication.
        /// </summary>
        AuthenticationHeaderValue AuthenticationHeaderValue { get; set; }

        bool HasAuthenticationSet { get; }
    }
}
