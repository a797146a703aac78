namespace Ralranor.App.Module.Ticketing.Contracts.User
{
    /// <summary>
    /// Type to group your addresses. Used for example in ChangeAddress.
    /// </summary>
    public enum AddressType
    {
        /// <summary>
        /// Account address is the main address of the account.
        /// </summary>
        AddressAccount = 0,
        AddressInvoice = 1,
        AddressShipping = 2,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name. Its
        // converter to the web API names the three kinds Other, Billing and Delivery: Other is the account's main address.
        All = AddressAccount, VasOwner = AddressShipping, Invoice = AddressInvoice, Billing = AddressInvoice, Other = AddressAccount, Delivery = AddressShipping,
        // Names the ticketing app (036) uses; aliases share the value of the member they name.
        Residential = AddressAccount,
        // Name the Braintree app provider (022) uses for the account's main address; alias of it.
        Primary = AddressAccount,
        // Names the shared screens (007) use; aliases share the value of the member they name.
        BillingAddress = AddressInvoice, Home = AddressAccount, Address = AddressAccount,
        // The address the address screen (007) makes is an invoice address; saving it again, the
        // invoicing switch and the invoice request (007) look for it under these names.
        HomeAddress = AddressInvoice, Homeaddress = AddressInvoice, Standard = AddressInvoice,
        // Names the brand's session loader (005) uses: the private address is the account's main one; a work address is its own kind.
        Private = AddressAccount, Work = 101
    }
}
