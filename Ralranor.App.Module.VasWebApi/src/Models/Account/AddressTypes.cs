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
        Invoice,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name
        // (Other, the third kind its converter sends, is the customer's main address).
        Payment = BillingAddressFsv, Billing = BillingAddressFsv, BillingAddress = BillingAddressFsv, Shipment = ShippingAddressFsv, Delivery = ShippingAddressFsv, DeliveryAddress = ShippingAddressFsv, All = CustomerMainAddress, AllAddressTypes = CustomerMainAddress, RalranorTicketAddress = CustomerMainAddress, Other = CustomerMainAddress,
        // Names the brand's login (005) asks the customer's addresses by.
        Wohnung = CustomerMainAddress,
        Privat = CustomerMainAddress,
    }
}
