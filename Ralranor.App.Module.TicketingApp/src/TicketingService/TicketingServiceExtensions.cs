/*
 * Extension that takes the express-checkout flag from a newly supplied session and persists the
 * ticketing service's current session.
 */
using Ralranor.App.Core.Contracts;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;
using Ralranor.App.Module.TicketingApp.Database.KeyValueEntries;
using System;

namespace Ralranor.App.Module.TicketingApp.TicketingService
{
    public static class TicketingServiceExtensions
    {
        public static void ChangeSession(this ITicketingServiceApp ticketingService, IKeyValueDatabase keyValueDatabase, Func<ISession> sessionFunc)
        {
            // A null delegate or a null session changes nothing. Only IsExpressCheckOutUser is
            // copied; the current session object is kept and saved under the session key, but only
            // when it is a concrete Session.
            ISession session = sessionFunc?.Invoke();
            if (session != null)
            {
                ticketingService.Session.IsExpressCheckOutUser = session.IsExpressCheckOutUser;
                if (ticketingService.Session is Session s)
                {
                    keyValueDatabase.SetValue("TicketingServiceSession", SessionDatabaseEntry.FromSession(s));
                }
            }
        }
    }
}
