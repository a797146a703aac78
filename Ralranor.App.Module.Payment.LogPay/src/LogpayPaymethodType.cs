/*
 * Pay method kinds, implicitly numbered 0 to 6 in declaration order.
 */
namespace Ralranor.App.Module.Payment.LogPay
{
	public enum LogpayPaymethodType
	{
		Sepa,
		CreditCard,
		Mno,
		Prepaid,
		PostpayAmazonPay,
		PayPalOneTime,
		PayPalFuturePayments
	}
}
