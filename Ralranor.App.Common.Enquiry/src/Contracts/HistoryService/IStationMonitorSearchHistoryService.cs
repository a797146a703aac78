namespace Ralranor.App.Common.Enquiry.Contracts.HistoryService
{
    /// <summary>
    /// History of the locations searched for in the station monitor.
    /// </summary>
    public interface IStationMonitorSearchHistoryService : ITravelEnquiryTypedLocationSearchHistoryService
    {
    }
}
