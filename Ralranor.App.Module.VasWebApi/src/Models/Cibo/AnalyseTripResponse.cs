/*
 * Wraps one FinalTrip as a response body.
 */
namespace Ralranor.App.Module.VasWebApi.Models.Cibo
{
    public class AnalyseTripResponse
    {
        public FinalTrip FinalTrip { get; set; }
    }
}
