/*
 * Holds a saved connection subscription: the start and destination of a trip, its scheduled times,
 * how long before departure to check, the minimum delay worth a notification, and the weekdays it
 * applies to. One constructor copies the trip fields from an existing SubscriptionDisplayModel and
 * keeps its Id. The other builds them from a ConnectionModel, serializing start and destination
 * with Newtonsoft.Json and deriving the Id through ConnectionSubscriptionServiceHelper. ToString
 * renders every field as one line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralranor.App.Common.Enquiry.Utilities;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Common.Enquiry.Models
{
    public class ConnectionSubscriptionModel : IKeyValueDatabaseEntry
    {
        /// <summary>
        /// Leaves every property at its default, so WeekDays is null until it is set.
        /// </summary>
        public ConnectionSubscriptionModel()
        {
        }

        /// <summary>
        /// The Id is copied from the existing subscription, so the new record carries the same Id
        /// as its source.
        /// </summary>
        public ConnectionSubscriptionModel(
            SubscriptionDisplayModel subscription,
            int checkBeforeDepartureInMinutes,
            int notifyWhenMiniumDelayInMinutes,
            List<DayOfWeek> weekDays)
        {
            this.StartName = subscription.Subscription.StartName;
            this.DestinationName = subscription.Subscription.DestinationName;
            this.StartIfopt = subscription.Subscription.StartIfopt;
            this.DestinationIfopt = subscription.Subscription.DestinationIfopt;
            this.StartTypedLocationSerialized = subscription.Subscription.StartTypedLocationSerialized;
            this.DestinationTypedLocationSerialized = subscription.Subscription.DestinationTypedLocationSerialized;
            this.DepartureTime = subscription.Subscription.DepartureTime;
            this.ArrivalTime = subscription.Subscription.ArrivalTime;
            this.CheckBeforeDepartureInMinutes = checkBeforeDepartureInMinutes;
            this.NotifyWhenMiniumDelayInMinutes = notifyWhenMiniumDelayInMinutes;
            // The caller's list is stored by reference, not copied, so later changes to it show up
            // here.
            this.WeekDays = weekDays;
            this.Id = subscription.Subscription.Id;
        }

        public ConnectionSubscriptionModel(
            ConnectionModel connection,
            int checkBeforeDepartureInMinutes,
            int notifyWhenMiniumDelayInMinutes,
            List<DayOfWeek> weekDays)
        {
            // Start and Destination of the wrapped Connection are dereferenced directly, so both
            // must be non-null.
            this.StartName = connection.Connection.Start.Name;
            this.DestinationName = connection.Connection.Destination.Name;
            this.StartIfopt = connection.Connection.Start.Ifopt;
            this.DestinationIfopt = connection.Connection.Destination.Ifopt;
            this.StartTypedLocationSerialized =
                Newtonsoft.Json.JsonConvert.SerializeObject(
                    new TravelEnquiryTypedLocationDatabaseModel(connection.Connection.Start));
            this.DestinationTypedLocationSerialized =
                Newtonsoft.Json.JsonConvert.SerializeObject(
                    new TravelEnquiryTypedLocationDatabaseModel(connection.Connection.Destination));
            // A missing scheduled time leaves DepartureTime at default(DateTime), which is
            // DateTime.MinValue; the same holds for ArrivalTime below.
            if (connection.ScheduledDepartureTime != null)
            {
                this.DepartureTime = connection.ScheduledDepartureTime.Value;
            }

            if (connection.ScheduledArrivalTime != null)
            {
                this.ArrivalTime = connection.ScheduledArrivalTime.Value;
            }

            this.CheckBeforeDepartureInMinutes = checkBeforeDepartureInMinutes;
            this.NotifyWhenMiniumDelayInMinutes = notifyWhenMiniumDelayInMinutes;
            this.WeekDays = weekDays;
            // Unlike the other constructor, the Id is derived from the underlying Connection by
            // the helper rather than copied.
            this.Id = ConnectionSubscriptionServiceHelper.GenerateConnectionId(connection.Connection);
        }

        public string Id { get; set; }

        public string StartName { get; set; }

        public string DestinationName { get; set; }

        public string StartIfopt { get; set; }

        public string DestinationIfopt { get; set; }

        public string DestinationTypedLocationSerialized { get; set; }

        public string StartTypedLocationSerialized { get; set; }

        public System.DateTime DepartureTime { get; set; }

        public System.DateTime ArrivalTime { get; set; }

        public int CheckBeforeDepartureInMinutes { get; set; }

        public int NotifyWhenMiniumDelayInMinutes { get; set; }

        public List<DayOfWeek> WeekDays { get; set; }

        public override string ToString()
        {
            var text1 = $@"GeneratedId: {this.Id}";
            var text2 = $@"Start: {this.StartName} (Ifopt: {this.StartIfopt})  Ziel: {this.DestinationName} (Ifopt: {this.DestinationIfopt})";
            // Both times use the fixed pattern dd.MM.yyyy HH:mm, so a default value prints as
            // 01.01.0001 00:00.
            var text3 = $@"Departure: {this.DepartureTime.ToString("dd.MM.yyyy HH:mm")} Arrival: {this.ArrivalTime.ToString("dd.MM.yyyy HH:mm")}";
            // WeekDays must be non-null here; the days are written by enum name and joined with ",
            // ".
            var text4 = $@"MinutesBeforeDeparture: {this.CheckBeforeDepartureInMinutes} MinimumDelay: {this.NotifyWhenMiniumDelayInMinutes} WeekDays: {string.Join(", ", WeekDays.Select(w => w.ToString()))}";

            return $@"{text1} {text2} {text3} {text4}";
        }
    }
}
