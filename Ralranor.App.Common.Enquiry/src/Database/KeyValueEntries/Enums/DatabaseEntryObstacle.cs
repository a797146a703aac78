namespace Ralranor.App.Common.Enquiry.Database.KeyValueEntries.Enums
{
    /// <summary>
    /// Used to map users previous input for a given <seealso cref="TravelEnquiry.Definitions.Obstacle"/>
    /// </summary>
    public enum DatabaseEntryObstacle
    {
        /// <summary>
        /// Value used when the user chose to avoid step
        /// </summary>
        Step = 1,
        /// <summary>
        /// Value used when the user chose to avoid stairway
        /// </summary>
        Stairway = 2,
        /// <summary>
        /// Value used when the user chose to avoid elevator
        /// </summary>
        Elevator = 3,
        /// <summary>
        /// Value used when the user chose to avoid escalator
        /// </summary>
        Escalator = 4,
        /// <summary>
        /// Value used when the user chose to avoid high entry vehicles
        /// </summary>
        HighEntryVehicles = 5,
        /// <summary>
        /// Value used when the user chose to avoid ramp
        /// </summary>
        Ramp = 6,
        /// <summary>
        /// Value used when the user chose to avoid walk distance
        /// </summary>
        WalkDistance = 7,
        /// <summary>
        /// Value used when the user chose to avoid conveyBelt
        /// </summary>
        ConveyBelt = 8,
        /// <summary>
        /// Value used when the user chose to avoid Wheelchair
        /// </summary>
        Wheelchair = 9,
    }
}
