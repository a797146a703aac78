using System.Collections.Generic;

namespace Ralranor.App.Module.VasWebApi.Models.Refund
{
	/// <summary>
	/// Refunds many orders in one request, each given as a semicolon-separated entry.
	/// </summary>
	public class MassRefundRequest
	{
		public bool SkipPaymentProvider { get; set; }
		public bool OnlyPaymentProviderRefund { get; set; }

		/// <summary>
		/// Format for each enty: OrderNumber;Email;OptionalRefundToken
		/// Token is just required if OnlyPaymentProviderRefund = true
		/// </summary>
		public List<string> SemikolonSeparatedOrderNumberAndCustomerEmail { get; set; }
	}
}
