namespace Ralranor.App.Module.VasWebApi.Models.Shop
{
    /// <summary>
    /// Starts at 1, so 0 is not a named value.
    /// </summary>
    public enum TicketControlTypes
    {
        Name = 1,
        Identification = 2,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        OrderId = 3, BarCode, Text = Name,
        // Name the shared app (007 EntitlementHelper) uses.
        Barcode = BarCode
    }
}
