using Ralranor.App.Common.Enquiry.Models;

namespace Ralranor.App.Common.Enquiry.Contracts.HistoryService
{
    /// <summary>
    /// History of the planned connections (start, destination and vias).
    /// </summary>
    public interface ITravelEnquiryConnectionHistoryService : ITravelEnquiryHistoryService<TravelEnquirySavedConnectionModel>
    {
    }
}
