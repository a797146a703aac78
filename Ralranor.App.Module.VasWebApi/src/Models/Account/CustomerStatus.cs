/*
 * Two flags saying whether a customer exists and whether the customer is inactive.
 */
namespace Ralranor.App.Module.VasWebApi.Models.Account
{
    public class CustomerStatus
    {
        public bool CustomerExists { get; set; }
        public bool CustomerInactive { get; set; }
    }
}
