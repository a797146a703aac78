namespace Ralranor.App.Module.Ticketing.Contracts.Common
{
    /// <summary>
    /// Zero means the user gave no answer, which is distinct from any given value.
    /// </summary>
    public enum Gender
    {
        NotProvided = 0,
        Male = 1,
        Female = 2,
        Divers = 3,
        NotDefined,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        Unknown = NotProvided, Mr = Male, Mrs = Female, Nonbinary = Divers, Other = NotDefined, Firm = 100,
        // The choices of the app's pay method forms (007 ViewModels/Payment).
        Transgender = Divers, MALE = Male, FEMALE = Female, DIVERSE = Divers,
        // No choice made yet (007 TicketHolderConfig).
        NotSelected = NotProvided
    }
}
