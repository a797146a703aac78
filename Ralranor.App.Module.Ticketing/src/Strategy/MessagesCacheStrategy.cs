/*
 * Abstract base for a cache strategy whose cached value is a read-only collection of IMessage;
 * each subclass decides how UpdateCache fills it.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Messaging;

namespace Ralranor.App.Module.Ticketing.TicketingService.Strategy.Cache
{
	/// <summary>
	/// Base for strategies that keep the customer's messages.
	/// </summary>
	public abstract class MessagesCacheStrategy : CacheStrategy<IReadOnlyCollection<IMessage>>
	{
		/// <summary>
		/// Refreshes the messages through the given ticketing service and reports the outcome as a
		/// single CommonError.
		/// </summary>
		public abstract Task<CommonError> UpdateCache(ITicketingService ticketingService);
	}
}
