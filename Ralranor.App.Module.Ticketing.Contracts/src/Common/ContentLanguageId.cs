namespace Ralranor.App.Module.Ticketing.Contracts.Common
{
    /// <summary>
    /// Member names match language codes in lower case and are kept as written because their text
    /// may be used in requests or paths.
    /// </summary>
    public enum ContentLanguageId
    {
        unknown = 0,
        en = 1,
        de = 2,
        unspecified = 3,
        All, NONE,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        German = de, English = en, NotAvailable = unspecified,
        // Names the ticketing app (036) uses.
        Norwegian = 6, NotSet = 7,
        // Language-independent content (no language folder).
        NonLanguage = NONE
    }
}
