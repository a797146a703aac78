/*
 * Input for GetLocations and VerifyOrCompleteLocation: a TypedLocation query plus RParams.
 */
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.TravelEnquiry.Api.Contracts.Api.Models
{
    public class GetLocationRequest
    {
        public TypedLocation QueryPoint { get; set; }
        public RequestParams RParams    { get; set; }
    }
}
