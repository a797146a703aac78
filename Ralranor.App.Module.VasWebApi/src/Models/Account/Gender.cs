namespace Ralranor.App.Module.VasWebApi.Models.Account
{
    /// <summary>
    /// Unknown is 0, so an unset field reads as Unknown.
    /// </summary>
    public enum Gender
    {
        Unknown = 0,
        Male = 1,
        Female = 2,
        Divers = 3,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        Mr = Male, Mrs = Female, Nonbinary = Divers, Other = 100, Firm
    }
}
