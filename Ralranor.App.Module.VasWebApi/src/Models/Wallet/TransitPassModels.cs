/*
 * Requests a wallet transit pass for one entitlement of a sale within an order, answered either as
 * a Google Wallet link or as an Apple Wallet pass string.
 */
namespace Ralranor.App.Module.VasWebApi.Models.Wallet
{
	public class TransitPassRequestModel
	{
		public long OrderNumber { get; set; }
		public string SaleIdent { get; set; }
		public string EntitlementIdent { get; set; }
	}

	public class TransitPassGoogleResponseModel
	{
		public string GoogleWalletLink { get; set; }
	}

	public class TransitPassAppleResponseModel
	{
		public string AppleWalletPass { get; set; }
	}
}
