/*
 * Gathers what registering a pay method needs here: an optional card type, an info text, a payment
 * method nonce, the customer's email, first and last name, and a billing address.
 */
using Ralranor.App.Module.VasWebApi.Contracts.Payment;

namespace Ralranor.App.Module.VasWebApi.Models.Shop
{
	public class BraintreeRegisterPayMethodModel
	{
		public ChargeCardTypeEnum? ChargeCardType { get; set; }
		public string Info { get; set; }
		public string ExternalPaymentMethodNonce { get; set; }
		public string ExternalCustomerEmail { get; set; }
		public string Firstname { get; set; }
		public string Lastname { get; set; }
		public IAddress BillingAddress { get; set; }
	}
}
