/*
 * Copies the express-checkout flag from a supplied session onto the ticketing service's current
 * session. When that session is the concrete Session type, it is also persisted to the key-value
 * database.
 */
using System;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;

namespace Ralranor.App.Module.Ticketing.TicketingService
{
	/// <summary>
	/// TicketingService Extensions
	/// </summary>
	public static class TicketingServiceExtensions
	{
		/// <summary>
		/// Change session
		/// </summary>
		/// <param name="ticketingService"></param>
		/// <param name="keyValueDatabase"></param>
		/// <param name="sessionFunc"></param>
		public static void ChangeSession(this ITicketingService ticketingService,
			IKeyValueDatabase keyValueDatabase, Func<ISession> sessionFunc)
		{
			// A null func, or one that returns null, leaves both the session and the database
			// untouched.
			var session = sessionFunc?.Invoke();
			if (session != null)
			{
				ticketingService.Session.IsExpressCheckOutUser = session.IsExpressCheckOutUser;
				// Only a concrete Session is stored under the key. Other ISession implementations
				// get the flag in memory but are not saved.
				if (ticketingService.Session is Session tsSession)
				{
					keyValueDatabase.SetValue("TicketingServiceSession", tsSession);
				}
			}
		}
	}
}
