namespace Ralranor.Api.Core.BaseTypes
{
    public enum LanguageId
    {
        /// <summary>
        /// The value "all" is a wildcard and not a real language.
        /// </summary>
        all,

        en,

        de,

        pl,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        German = de, English = en,
        // Name the shared app (007) compares the app language with.
        De = de,
        // Names the ticketing app (036) uses.
        Norwegian = 4,
        // Names the Android system info (012) uses: a device language no member names, and the
        // language used then.
        None = all, DefaultLanguageId = en,
        // Name the brand's about screen (005) compares with.
        GERMAN = de,
        // Name the Android app (008) falls back to when the device language is none of these.
        En = en,
    }
}
