/*
 * Defines account error codes and an interface with a settable Email. It also defines a holder
 * that carries a token, an API key or a prepared HTTP authorization header, and reports whether
 * any credential is present.
 */
using System.Net.Http.Headers;

namespace Ralranor.App.Module.Ticketing.Contracts
{
    public enum AccountError
    {
        NoError,
        InvalidAccount,
        UnAuthorized,
        TokenExpired,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        AuthenticationError = UnAuthorized, GeneralError = 100
    }

    public interface IDeleteCustomerToken
    {
        string Email { get; set; }
    }
}

namespace Ralranor.App.Module.Ticketing.Contracts.Common
{
    public class Authentication : IAuthentication
    {
        public Authentication()
        {
        }      

        public string Token { get; set; }

        public string ApiKey { get; set; }

        public bool HasAuthenticationSet
        {
            get
            {
                // Only null checks decide this. An empty Token string still counts as set, while
                // an ApiKey alone does not.
                return (Token != null) || (AuthenticationHeaderValue != null);
            }
        }        

        public AuthenticationHeaderValue AuthenticationHeaderValue { get; set; }
    }
}
