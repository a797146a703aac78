/*
 * Error result of completing a pay-method registration: the error value plus the payment-side
 * error code and message.
 */
using Ralranor.App.Module.Ticketing.Contracts.GenericPayment;
using Ralranor.App.Module.Ticketing.Contracts.Payment;

namespace Ralranor.App.Module.Ticketing.TicketingService.Models.Shop
{
	public class CompletePayMethodError : ICompletePayMethodError
	{
		public CompleteRegistrationError Error { get; set; }
		public string PspErrorCode { get; set; }
		public string PaymentErrorMessage { get; set; }
	}
}
