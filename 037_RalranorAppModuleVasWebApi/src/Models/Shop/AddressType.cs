namespace Ralranor.App.Module.VasWebApi.Models.Shop
{
    /// <summary>
    /// Separate from Account.AddressTypes and numbered differently, so do not cast between them.
    /// </summary>
    public enum AddressType
    {
        AddressAccount = 0,
        AddressInvoice = 1,
        AddressShipping = 2
    }
}
