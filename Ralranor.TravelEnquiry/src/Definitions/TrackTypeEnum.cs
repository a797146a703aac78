namespace Ralranor.TravelEnquiry.Definitions
{
    /// <summary>
    /// Bahnsteig = 0 is the default value.
    /// </summary>
    public enum TrackTypeEnum
    {
        /// <summary>
        /// Platform/Track
        /// </summary>
        Bahnsteig,

        /// <summary>
        /// Bus bay
        /// </summary>
        Bussteig
    }
}
