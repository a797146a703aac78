/*
 * Loose matching helpers for journey data. CompareTransport needs both transports to have the same
 * non-blank full name ignoring case. It also needs either the same non-blank course id, or a
 * destination of the same name ignoring case that shares at least one id key. A null transport
 * makes every part false.
 */
namespace Ralranor.App.Common.Enquiry.EqualityComparer
{
    using System;
    using System.Linq;
    using Ralranor.TravelEnquiry.Models;

    public static class TravelEnquiryBasicComparer
    {
        public static bool CompareTransport(Transport transport1, Transport transport2)
        {
            bool transportName = (transport1 != null) && (transport2 != null) && !string.IsNullOrWhiteSpace(transport1.Fullname) &&
                                 !string.IsNullOrWhiteSpace(transport2.Fullname) &&
                                 (transport1.Fullname.ToLowerInvariant() == transport2.Fullname.ToLowerInvariant());
            bool transportCourse = (transport1 != null) && (transport2 != null) && !string.IsNullOrWhiteSpace(transport1.Course?.Id) &&
                                   !string.IsNullOrWhiteSpace(transport2.Course?.Id) && (transport1.Course.Id == transport2.Course.Id);
            bool transportDestination =
                (transport1 != null) && (transport2 != null) && !string.IsNullOrWhiteSpace(transport1.Destination?.Name) &&
                !string.IsNullOrWhiteSpace(transport2.Destination?.Name) &&
                (transport1.Destination.Name.ToLowerInvariant() == transport2.Destination.Name.ToLowerInvariant()) &&
                (transport1.Destination.Id?.Any(tuple => transport2.Destination.Id?.ContainsKey(tuple.Key) ?? false) ?? false);
            return (transportName && transportCourse) || (transportName && transportDestination);
        }

        /// <summary>
        /// True only when both have values and the first falls within the hour starting at the
        /// second: with a second value of 10:00, 10:00 and 10:59 pass while 09:59 and 11:00 fail.
        /// </summary>
        public static bool IsGreaterOrEqual(this DateTime? dateTime1, DateTime? dateTime2)
        {
            return dateTime1.HasValue && dateTime2.HasValue && dateTime1.Value >= dateTime2.Value &&
                   dateTime2.Value.AddHours(1) > dateTime1.Value;
        }
    }
}
