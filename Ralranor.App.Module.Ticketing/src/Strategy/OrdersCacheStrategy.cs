/*
 * Abstract base for a cache strategy whose cached value pairs the orders with the RetrievalError
 * from fetching them.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Orders;

namespace Ralranor.App.Module.Ticketing.TicketingService.Strategy.Cache
{
	/// <summary>
	/// Base for strategies that keep the customer's orders.
	/// </summary>
	public abstract class OrdersCacheStrategy : CacheStrategy<(ICollection<IOrder> Orders, RetrievalError RetrievalError)>
	{
		/// <summary>
		/// Refreshes the orders through the ticketing service, optionally for a given
		/// authentication and order filter, and returns the orders together with a CommonError.
		/// </summary>
		public abstract Task<(IEnumerable<IOrder> Result, CommonError CommonError)> UpdateCache(ITicketingService ticketingService,
			IAuthentication auth = null, OrderParameter orderParameter = null);
	}
}
