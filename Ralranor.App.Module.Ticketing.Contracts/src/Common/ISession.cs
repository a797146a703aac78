/*
 * A user's session: the profile, credentials and token, a settable token expiry date and
 * background system, and flags for pseudonymous, express-checkout and app-clip users.
 */
using System;
using Ralranor.App.Module.Ticketing.Contracts.Status;
using Ralranor.App.Module.Ticketing.Contracts.User;

namespace Ralranor.App.Module.Ticketing.Contracts.Common
{
    public interface ISession
    {
        IUser User { get; }

        ICredentials Credentials { get; }

        BackgroundSystemType BackgroundSystemType { get; set; }

        string Token { get; }

        DateTime TokenExpirationDate { get; set; }

        bool IsPseudonymous { get; }

        bool IsExpressCheckOutUser { get; set;}

        bool IsAppClipUser { get; set; }
    }
}
