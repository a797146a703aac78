/*
 * Asks for the credit stock held in the given currency.
 */
namespace Ralranor.App.Module.VasWebApi.Models.Shop
{
	public class GetCreditStockRequestModel
	{
		public Currencies Currency { get; set; }
	}
}
