/*
 * Builds connection queries from plain stop-id strings. Each public method picks a namespace from
 * the client's settings and hands it to the private overload. That overload wraps the start,
 * destination and via ids as stop-typed locations under that namespace. It then passes them, with
 * the remaining filter arguments unchanged, to the inherited GetConnections. GetConnectionsById
 * uses Settings.Namespace and GetConnectionsByExtId uses Settings.NamespaceExt; otherwise the two
 * take the same parameters and behave alike.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralranor.TravelEnquiry.Collections;
using Ralranor.TravelEnquiry.Contracts;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.TravelEnquiry.Helper
{
    public class MyVerySpecializedTravelEnquiryHelper : TravelEnquiryHelper
    {
        public MyVerySpecializedTravelEnquiryHelper(ITravelEnquiryClient client) : base(client)
        {
        }

        /// <summary>
        /// Shared by both public methods, which differ only in the nameSpace they pass; every
        /// location built here is typed Stop and carries its id under that one key.
        /// </summary>
        private Task<IEnquiryResponse<PagingCollection<Connection>>> GetConnectionsById(
            string startId,
            string destId,
            List<string> viaId,
            string nameSpace,
            List<MoTTypeEnum> excludedMoT,
            int maxInterchanges,
            List<ObstacleEnum> obstacles,
            bool transportABike,
            WalkingSpeedEnum walkingSpeed,
            DateTime? departureTime,
            DateTime? arrivalTime = null
            )
        {
            // SetId ignores a null or empty id, so an empty startId or destId yields a location
            // with an empty Id dictionary rather than an error here.
            TypedLocation start = new TypedLocation(TypedLocationTypeEnum.Stop);
            start.SetId(startId, nameSpace);
            TypedLocation dest = new TypedLocation(TypedLocationTypeEnum.Stop);
            dest.SetId(destId, nameSpace);
            // A null or empty via list is passed on as null, not as an empty list, so the
            // inherited call receives no vias at all.
            var hasVia = (viaId != null && viaId.Count > 0);
            List<TypedLocation> vias = null;
            if (hasVia)
            {
                vias = new List<TypedLocation>();
                // The resulting list keeps the order of viaId.
                foreach (var id in viaId)
                {
                    TypedLocation via = new TypedLocation(TypedLocationTypeEnum.Stop);
                    via.SetId(id, nameSpace);
                    vias.Add(via);
                }
            }
            return GetConnections(
                start,
                dest,
                vias,
                excludedMoT,
                maxInterchanges,
                obstacles,
                transportABike,
                walkingSpeed,
                departureTime,
                arrivalTime);
        }

        public Task<IEnquiryResponse<PagingCollection<Connection>>> GetConnectionsById(
            string startId,
            string destId,
            List<string> viaId,
            List<MoTTypeEnum> excludedMoT,
            int maxInterchanges,
            List<ObstacleEnum> obstacles,
            bool transportABike,
            WalkingSpeedEnum walkingSpeed,
            DateTime? departureTime,
            DateTime? arrivalTime = null
            )
        {
            // Stores every id under the client's primary namespace, Settings.Namespace.
            return this.GetConnectionsById(
                startId,
                destId,
                viaId,
                this.Client.Settings.Namespace,
                excludedMoT,
                maxInterchanges,
                obstacles,
                transportABike,
                walkingSpeed,
                departureTime,
                arrivalTime);
        }

        public Task<IEnquiryResponse<PagingCollection<Connection>>> GetConnectionsByExtId(
            string startId,
            string destId,
            List<string> viaId,
            List<MoTTypeEnum> excludedMoT,
            int maxInterchanges,
            List<ObstacleEnum> obstacles,
            bool transportABike,
            WalkingSpeedEnum walkingSpeed,
            DateTime? departureTime,
            DateTime? arrivalTime = null
            )
        {
            // Same request as GetConnectionsById; only the key changes to Settings.NamespaceExt.
            return this.GetConnectionsById(
                startId,
                destId,
                viaId,
                this.Client.Settings.NamespaceExt,
                excludedMoT,
                maxInterchanges,
                obstacles,
                transportABike,
                walkingSpeed,
                departureTime,
                arrivalTime);
        }
    }
}
