using System.Collections.Generic;
using System.Threading.Tasks;
using Ralranor.TravelEnquiry.Client;

namespace Ralranor.TravelEnquiry.Contracts
{
    /// <summary>
    /// Adds adapter discovery to the single-client contract, so a multi client can itself be used
    /// wherever an ITravelEnquiryClient is expected.
    /// </summary>
    public interface IMultiTravelEnquiryClient : ITravelEnquiryClient
    {
        /// <summary>
        /// Returns information about all possible adapters - usually RequestParams do not need to be set, because most of the services ignores them 
        /// </summary>
        /// <returns></returns>
        Task<IEnquiryResponse<List<BaseTravelEnquiryClient>>> GetAdapterList();
    }
}
