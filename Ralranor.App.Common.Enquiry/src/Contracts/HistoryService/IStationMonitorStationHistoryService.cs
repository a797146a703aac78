using Ralranor.App.Common.Enquiry.Models;

namespace Ralranor.App.Common.Enquiry.Contracts.HistoryService
{
    /// <summary>
    /// History of the stations shown in the station monitor.
    /// </summary>
    public interface IStationMonitorStationHistoryService : ITravelEnquiryHistoryService<StationMonitorModel>
    {
    }
}
