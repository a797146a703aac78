/*
 * Extra origin tag for a location; None, value 0, is the default.
 */
namespace Ralranor.TravelEnquiry.Definitions
{
    public enum LocationAddInfoTypeEnum
    {
        None = 0,
        CurrentPosition = 1,
        FromMap = 2
    }
}
