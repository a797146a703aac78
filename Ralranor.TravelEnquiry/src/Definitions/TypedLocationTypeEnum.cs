namespace Ralranor.TravelEnquiry.Definitions
{
    public enum TypedLocationTypeEnum
    {
        /// <summary>
        /// Implicit values 0 to 7 are followed by a jump to StopPlace = 10. Values 8 and 9 are
        /// unused.
        /// </summary>
        UnknownOrAll,

        Stop,

        Address,

        POI,

        City,

        Coordinate,

        TariffContext,

        District,

        /// <summary>
        /// Set explicitly, so it keeps 10 even if members are added before it.
        /// </summary>
        StopPlace = 10, // Stop with multiple platforms
        // Name the brand's deep link service (005) uses.
        ALL = UnknownOrAll,
    }
}
