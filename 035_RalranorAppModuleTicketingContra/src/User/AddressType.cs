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
        Delivery
    }
}
