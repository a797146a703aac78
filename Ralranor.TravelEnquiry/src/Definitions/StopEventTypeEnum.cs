namespace Ralranor.TravelEnquiry.Definitions
{
    /// <summary>
    /// All through Both take 0 to 3. Disruption = 4 and Info = 8 look like bit values, but
    /// combining them with Both (3) would overlap Arrival and Departure, so the type does not work
    /// as a plain flags enum.
    /// </summary>
    public enum StopEventTypeEnum
    {
        All,
        Arrival,
        Departure,
        Both,
        Disruption = 4,
        Info = 8,
        // Name the brand's deep link service (005) uses.
        DEPARTURE = Departure,
    }
}
