namespace Ralranor.App.Module.VasWebApi.Models.Account
{
    /// <summary>
    /// Values are fixed codes with large gaps; keep them as they are.
    /// </summary>
    public enum AddressTypes
    {
        BillingAddressFsv = 65,
        ShippingAddressFsv = 66,
        CustomerMainAddress = 999,
        Invoice
    }
}
