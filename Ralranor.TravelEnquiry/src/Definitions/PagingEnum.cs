/*
 * Paging direction; Next is 0, the default value of the enum.
 */
namespace Ralranor.TravelEnquiry.Definitions
{
    public enum PagingEnum
    {
        Next,
        Previous
    }
}
