/*
 * Ties a pay-method type and mode to the payment provider that handles them.
 */
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.Ticketing.Contracts.Payment;

namespace Ralranor.App.Module.Ticketing.TicketingService.Models.Shop
{
	public class PayMethodMapping
	{
		/// <summary>
		/// Public mutable fields, not properties; the constructor sets all three, in the same order
		/// as its parameters except the provider, which comes last.
		/// </summary>
		public IPaymentProvider PaymentProvider;
		public PayMethodType PayMethodType;
		public PayMethodMode PayMethodMode;

		public PayMethodMapping(PayMethodType payMethodType, PayMethodMode payMethodMode,
		                        IPaymentProvider paymentProvider)
		{
			PayMethodType = payMethodType;
			PayMethodMode = payMethodMode;
			PaymentProvider = paymentProvider;
		}
	}
}
