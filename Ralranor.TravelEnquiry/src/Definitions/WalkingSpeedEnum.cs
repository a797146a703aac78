namespace Ralranor.TravelEnquiry.Definitions
{
    public enum WalkingSpeedEnum
    {
        /// <summary>
        /// Normal = 0 is the default, and the remaining members are not ordered by speed.
        /// </summary>
        Normal,
        VerySlow,
        Slow,
        Fast,
        // The value the enquiry's filter (009) leaves out of the offered speeds.
        Invalid
    }
}
