/*
 * Outcome of an order call: the wrapped order on success, or an ordering-specific error and a
 * common error describing a failure.
 */
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Orders;
using Ralranor.App.Module.Ticketing.Contracts.Purchase;
// ReSharper disable ClassNeverInstantiated.Global

namespace Ralranor.App.Module.Ticketing.TicketingService.Strategy.Orders
{
	public class OrderResult
	{
		public IOrderWrapper Order { get; set; }
		public IOrderingError SpecificError { get; set; }
		public CommonError CommonError { get; set; }
	}
}
