/*
 * Error model for activating ticket segments: an error value plus the successful activations, kept
 * as one string.
 */
using Ralranor.App.Module.Ticketing.Contracts.Orders;
// ReSharper disable ClassNeverInstantiated.Global

namespace Ralranor.App.Module.Ticketing.TicketingService.Models.Order
{
	public class ActivateTicketSegmentErrorModel : IActivateTicketSegmentErrorModel
	{
		public ActivateTicketSegmentError Error { get; set; }
		public string SuccesfulActivations { get; set; }
	}
}
