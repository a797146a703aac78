/*
 * Names the order to cancel by its number and carries a free-text cancellation reason.
 */
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;

namespace Ralranor.App.Module.VasWebApi.Models.Shop
{
	public class CancelPayOrderRequest
	{
		public long OrderNumber { get; set; }
		public string CancellationReason { get; set; }
	}
}
