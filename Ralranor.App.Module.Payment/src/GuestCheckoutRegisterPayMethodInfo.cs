/*
 * Settable data for registering a guest pay method: info text, email, first and last name, and a
 * billing address, with no checks.
 */
using Ralranor.App.Module.VasWebApi.Models.Shop;

namespace Ralranor.App.Module.Payment
{
    public class GuestCheckoutRegisterPayMethodInfo : IGuestCheckoutRegisterPayMethodInfo
    {
        public string Info { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public IAddress BillingAddress { get; set; }
    }
}
