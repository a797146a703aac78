using Ralranor.Api.Core.Contracts;
using Ralranor.App.Module.VasWebApi.Models.ProductSearchInfo;
using System.Collections.Generic;

namespace Ralranor.App.Common.Database.KeyValueEntries.Enquiry
{
    /// <summary>
    /// Stored form of a travel enquiry waypoint; all fields but Ifopt are nullable.
    /// </summary>
    public class TravelEnquiryWaypointDatabaseEntry : IKeyValueDatabaseEntry
    {
        /// <summary>
        /// The internal ibnr of the station.
        /// </summary>
        public string? Ident { get; set; }

        /// <summary>
        /// The short description of the waypoint.
        /// </summary>
        public string? ShortDescription { get; set; }

        /// <summary>
        /// The long description of the waypoint.
        /// </summary>
        public string? LongDescription { get; set; }

        /// <summary>
        /// The means of transport which is available at this waypoint (bus, airport, harbor...)
        /// </summary>
        public string? MeansOfTransport { get; set; }

        /// <summary>
        /// Defines the latitude of the waypoint.
        /// </summary>
        public double? XGeo { get; set; }

        /// <summary>
        /// Defines the longitude of the waypoint.
        /// </summary>
        public double? YGeo { get; set; }

        /// <summary>
        /// The other ibnrs which are connected to the same waypoint. 
        /// </summary>
        public IDictionary<string, string>? IdentsByNamespaces { get; set; }

        /// <summary>
        /// The internal registration number from the sub-actor of the station.
        /// </summary>
        public string? SubMeansOfTransport { get; set; }

        /// <summary>
        /// Unique identifier.
        /// </summary>
        public string Ifopt { get; set; }

        /// <summary>
        /// IdentsByNamespaces is passed by reference, so the waypoint and this entry share the same
        /// dictionary.
        /// </summary>
        public TravelEnquiryWaypoint ToWaypoint()
        {
            return new TravelEnquiryWaypoint
            {
                Ident = Ident,
                IdentsByNamespaces = IdentsByNamespaces,
                Ifopt = Ifopt,
                LongDescription = LongDescription,
                MeansOfTransport = MeansOfTransport,
                ShortDescription = ShortDescription,
                SubMeansOfTransport = SubMeansOfTransport,
                XGeo = XGeo,
                YGeo = YGeo
            };
        }

        /// <summary>
        /// Null in, null out, so an absent waypoint is stored and read back as absent.
        /// </summary>
        public static TravelEnquiryWaypointDatabaseEntry FromWaypoint(TravelEnquiryWaypoint waypoint)
        {
            if (waypoint == null) { return null; }
            
            // Every field is copied straight across with no checks, so coordinates and idents are
            // stored exactly as received.
            return new TravelEnquiryWaypointDatabaseEntry
            {
                Ident = waypoint.Ident,
                IdentsByNamespaces = waypoint.IdentsByNamespaces,
                Ifopt = waypoint.Ifopt,
                LongDescription = waypoint.LongDescription,
                MeansOfTransport = waypoint.MeansOfTransport,
                ShortDescription = waypoint.ShortDescription,
                SubMeansOfTransport = waypoint.SubMeansOfTransport,
                XGeo = waypoint.XGeo,
                YGeo = waypoint.YGeo
            };
        }
    }
}
