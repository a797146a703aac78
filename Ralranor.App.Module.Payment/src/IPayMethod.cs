/*
 * Settable strings describing a stored pay method: holder, info, customer and pay-method ids,
 * provider identifier and internal type.
 */
namespace Ralranor.App.Module.Payment
{
	public interface IPayMethod
	{
		string Holder { get; set; }

		string Info { get; set; }

		string CustomerId { get; set; }

		string PaymethodId { get; set; }

		string PaymentProviderIdentifier { get; set; }

		string PaymentProviderInternalType { get; set; }

	}

}
