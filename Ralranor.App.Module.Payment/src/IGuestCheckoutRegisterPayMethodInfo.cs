/*
 * Payer data for finishing a guest checkout; Email is read-only here, while the names and billing
 * address are settable.
 */
using Ralranor.App.Module.VasWebApi.Models.Shop;

namespace Ralranor.App.Module.Payment
{
    public interface IGuestCheckoutRegisterPayMethodInfo
    {
        string Email { get; }
        string FirstName { get; set; }
        string LastName { get; set; }
        IAddress BillingAddress { get; set; }
    }
}
