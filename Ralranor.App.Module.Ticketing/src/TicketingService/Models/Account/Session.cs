/*
 * Mutable data holder implementing ISession that bundles the signed-in user, their credentials,
 * the background system type, a token with its expiry, and three user-kind flags, all settable
 * without validation.
 */
namespace Ralranor.App.Module.Ticketing.TicketingService.Models.Account
{
    using System;

    using Ralranor.App.Module.Ticketing.Contracts.Common;
    using Ralranor.App.Module.Ticketing.Contracts.Status;
    using Ralranor.App.Module.Ticketing.Contracts.User;

    public class
        Session : ISession
    {
        public IUser                   User                  { get; set; }
        public ICredentials            Credentials           { get; set; }
        public BackgroundSystemType    BackgroundSystemType  { get; set; }
        public String                  Token                 { get; set; }

        /// <summary>
        /// A non-nullable DateTime that defaults to DateTime.MinValue; nothing here compares it
        /// with the current time or ties it to Token.
        /// </summary>
        public DateTime                TokenExpirationDate   { get; set; }
        
        /// <summary>
        /// These flags default to false and are independent, so nothing stops several being true
        /// together.
        /// </summary>
        public Boolean                 IsPseudonymous        { get; set; }
        public Boolean                 IsExpressCheckOutUser { get; set; }
        public Boolean                 IsAppClipUser         { get; set; }
    }
}
