/*
 * Model carrying only the email address of a customer to delete.
 */
namespace Ralranor.App.Module.VasWebApi.Models.Account
{
    public class DeleteCustomerModel
    {
        public string Email { get; set; }
    }
}
