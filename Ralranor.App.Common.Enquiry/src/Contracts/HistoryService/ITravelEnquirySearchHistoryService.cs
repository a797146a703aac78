namespace Ralranor.App.Common.Enquiry.Contracts.HistoryService
{
    /// <summary>
    /// History of the locations searched for in the journey planner.
    /// </summary>
    public interface ITravelEnquirySearchHistoryService : ITravelEnquiryTypedLocationSearchHistoryService
    {
    }
}
