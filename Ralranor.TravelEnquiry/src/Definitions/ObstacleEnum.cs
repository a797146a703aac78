/*
 * Accessibility obstacle kinds numbered from 1, so the default value 0 matches no member.
 */
namespace Ralranor.TravelEnquiry.Definitions
{
    public enum ObstacleEnum
    {
        Step = 1,
        Stairway = 2,
        Elevator = 3,
        Escalator = 4,
        HighEntryVehicles = 5,
        Ramp = 6,
        WalkDistance = 7,
        ConveyBelt = 8,
        Wheelchair = 9
    }
}
