/*
 * Stores a session as a key-value database entry, with the user and credentials nested as their
 * own entry types. ToSession rebuilds the model by asking each nested entry to convert itself.
 * FromSession goes the other way through UserDatabaseEntry.FromUser and
 * CredentialsDatabaseEntry.FromCredentials, both of which turn null into null. Scalar fields such
 * as the token, its expiry and the user flags are copied unchanged.
 */
using System;
using Ralranor.App.Module.Ticketing.Contracts.Status;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Module.TicketingApp.Database.KeyValueEntries
{
    public class SessionDatabaseEntry : IKeyValueDatabaseEntry
    {
        public UserDatabaseEntry User { get; set; }
        
        public CredentialsDatabaseEntry Credentials { get; set; }

        public BackgroundSystemType BackgroundSystemType { get; set; }

        public string Token { get; set; }

        /// <summary>
        /// This is a non-nullable DateTime, so an entry whose value was never assigned holds
        /// DateTime.MinValue rather than null.
        /// </summary>
        public DateTime TokenExpirationDate { get; set; }

        public bool IsPseudonymous { get; set; }

        public bool IsExpressCheckOutUser { get; set; }

        public bool IsAppClipUser { get; set; }

        /// <summary>
        /// The null-conditional calls keep a missing user or credentials entry as null in the
        /// session instead of throwing.
        /// </summary>
        public Session ToSession()
        {
            return new Session
            {
                BackgroundSystemType = BackgroundSystemType,
                Credentials = Credentials?.ToCredentials(),
                IsAppClipUser = IsAppClipUser,
                IsExpressCheckOutUser = IsExpressCheckOutUser,
                IsPseudonymous = IsPseudonymous,
                Token = Token,
                TokenExpirationDate = TokenExpirationDate,
                User = User?.ToUser(),
            };
        }

        public static SessionDatabaseEntry FromSession(Session session)
        {
            if (session == null)
            {
                return null;
            }

            return new SessionDatabaseEntry
            {
                BackgroundSystemType = session.BackgroundSystemType,
                Credentials = CredentialsDatabaseEntry.FromCredentials(session.Credentials),
                IsAppClipUser = session.IsAppClipUser,
                IsExpressCheckOutUser = session.IsExpressCheckOutUser,
                IsPseudonymous = session.IsPseudonymous,
                Token = session.Token,
                TokenExpirationDate = session.TokenExpirationDate,
                User = UserDatabaseEntry.FromUser(session.User),
            };
        }
    }
}
