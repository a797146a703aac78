/*
 * Groups a start, a destination and an array of via TravelPoint values, set together by the
 * constructor and settable afterwards.
 */
using Newtonsoft.Json;

namespace Ralranor.TravelEnquiry.Models
{
    public class VBARelation
    {
        public TravelPoint Start { get; set; }
        public TravelPoint Destination { get; set; }
        public TravelPoint[] Vias { get; set; }

        public VBARelation(TravelPoint start, TravelPoint dest, TravelPoint[] vias)
        {
            Start = start;
            Destination = dest;
            Vias = vias;
        }
    }
}
