/*
 * Input for UpdateConnection, carrying the Connection to be updated.
 */
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.TravelEnquiry.Api.Contracts.Api.Models
{
    public class GetUpdateConnectionRequest
    {
        public Connection ConnectionToUpdate { get; set; }
    }
}
