/*
 * Returns a credit stock value as an int, together with its currency.
 */
namespace Ralranor.App.Module.VasWebApi.Models.Shop
{
	public class CreditStockResponseModel
	{
		public Currencies Currency { get; set; }
		public int CreditStockValue { get; set; }
	}
}
