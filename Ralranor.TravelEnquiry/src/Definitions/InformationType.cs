namespace Ralranor.TravelEnquiry.Definitions
{
    /// <summary>
    /// Values are implicit from 0, so the order matters if the value is persisted as a number.
    /// </summary>
    public enum InformationType
    {
        Unknown,
        Trivial,
        Travelling,
        Disruption,
        Advertisement,
        Warning,
        Vehicle,
        // The two kinds the enquiry (009) shows as important information.
        RELATED_SECTION_INFORMATION,
        ICE_RECOMMENDATION_NOTICE
    }
}
