namespace Ralranor.App.Module.VasWebApi.Models.Shop
{
    /// <summary>
    /// Separate from Account.AddressTypes and numbered differently, so do not cast between them.
    /// </summary>
    public enum AddressType
    {
        AddressAccount = 0,
        AddressInvoice = 1,
        AddressShipping = 2,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        All = AddressAccount, VasOwner = AddressShipping, Invoice = AddressInvoice,
        // Name the Braintree app provider (022) sets on the billing address it builds.
        Json = 100,
        // Name the shared screens (007) use for the billing address of a pay method; alias of AddressShipping.
        Shipping = AddressShipping,
        // Name the Android drop-in (021) sets on the PayPal billing address it builds: the enum's default value.
        Default = AddressAccount
    }
}
