namespace Ralranor.App.Module.Ticketing.Contracts.Common
{
    /// <summary>
    /// Static content needs to be updated hence the service does not have the latest version cached
    /// </summary>
    public enum ContentError
    {
        NoError = 0,

        RulesAndRegulationsNotUpToDate = 1,

        PrivacyPolicyNotUpToDate = 2,

        TrackingInfoNotUpToDate = 3,

        ContactNotUpToDate = 4,

        NetworkSchemeNotUpToDate = 5,

        /// <summary>
        /// No copy exists at all, unlike the NotUpToDate members where an older copy is still
        /// usable.
        /// </summary>
        NotYetCached = 6,
        NONE = NoError,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        NotFound = 100,
        // Name the shared screens (007) use; alias of NoError.
        Success = NoError
    }
}
