/*
 * Names by email address the customer whose token is to be deleted.
 */
namespace Ralranor.App.Module.VasWebApi.Models.Shop
{
	public class DeleteCustomerTokenRequestModel
	{
		public string Email { get; set; }
	}
}
