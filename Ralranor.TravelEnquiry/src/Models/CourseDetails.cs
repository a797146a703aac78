/*
 * Settable pair of an Id and a MainIntermediateStops string.
 */
namespace Ralranor.TravelEnquiry.Models
{
    public class CourseDetails
    {
        public string Id { get; set; }
        public string MainIntermediateStops { get; set; }
        
    }
}
