/*
 * Query-parameter names used in deep-link URLs. The deep link service reads StartPointId,
 * DestinationPointId and BoardingTime, each holding a JSON array of strings.
 */
namespace Ralranor.App.Norravia.Settings.Enquiry
{
    public static class NorraviaEnquiryDeepLinkUrlParameterKeys
    {
        public static string ServiceDate = "service_date";
        public static string TicketingTripId = "ticketing_trip_id";
        public static string StartPointId = "from_ticketing_stop_time_id";
        public static string DestinationPointId = "to_ticketing_stop_time_id";
        public static string BoardingTime = "boarding_time";
    }
}
