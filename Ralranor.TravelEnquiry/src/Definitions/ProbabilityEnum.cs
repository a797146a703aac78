/*
 * Ordered likelihood scale from Excluded (1) to Sure (5); 0 means NotProvided.
 */
namespace Ralranor.TravelEnquiry.Definitions
{
    public enum ProbabilityEnum
    {
        NotProvided = 0,
        Excluded = 1,
        HardlyProbable = 2,
        Neutral = 3,
        HighlyProbable = 4,
        Sure = 5
    }
}
