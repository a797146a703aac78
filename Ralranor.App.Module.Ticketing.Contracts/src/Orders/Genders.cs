namespace Ralranor.App.Module.Ticketing.Contracts.Orders
{
    /// <summary>
    /// Kept apart from Common.Gender; the two enums use different names for the zero value.
    /// </summary>
    public enum Genders
    {
        Unknown = 0,
        Male = 1,
        Female = 2,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        Firm = 3
    }
}
