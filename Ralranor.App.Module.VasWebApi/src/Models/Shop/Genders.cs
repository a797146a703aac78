namespace Ralranor.App.Module.VasWebApi.Models.Shop
{
    /// <summary>
    /// Unlike Account.Gender, this has no Divers value.
    /// </summary>
    public enum Genders
    {
        Unknown = 0,
        Male = 1,
        Female = 2,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        MALE = Male, FEMALE = Female, FIRM = 3
    }
}
