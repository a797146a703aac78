/*
 * Holds an email, password and token as a storable key-value entry and converts it to and from the
 * account model's credentials. SessionDatabaseEntry uses both directions for a session's
 * credentials.
 */
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Module.TicketingApp.Database.KeyValueEntries
{
    public class CredentialsDatabaseEntry : IKeyValueDatabaseEntry
    {
        public string Email { get; set; }

        public string Password { get; set; }

        public string Token { get; set; }
        
        public ICredentials ToCredentials()
        {
            return new Credentials
            {
                Email = Email,
                Password = Password,
                Token = Token,
            };
        }

        /// <summary>
        /// A null input gives a null entry, so a session without credentials stores null here.
        /// </summary>
        public static CredentialsDatabaseEntry FromCredentials(ICredentials credentials)
        {
            if (credentials == null)
            {
                return null;
            }

            return new CredentialsDatabaseEntry
            {
                Email = credentials.Email,
                Password = credentials.Password,
                Token = credentials.Token,
            };
        }
    }
}
