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
        Fast
    }
}
