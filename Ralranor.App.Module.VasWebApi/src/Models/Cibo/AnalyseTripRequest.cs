/*
 * Wraps one IntermediateTrip as a request body.
 */
namespace Ralranor.App.Module.VasWebApi.Models.Cibo
{
    public class AnalyseTripRequest
    {
        public IntermediateTrip IntermediateTrip { get; set; }
    }
}
