/*
 * Helpers that post-process and summarise travel enquiry results. The connection helpers merge
 * runs of walk sections, trim duplicated stops, fill in missing coordinates and set track types,
 * and most of them change the passed objects in place. The list helpers derive stations, modes of
 * transport, operators and timing abstracts from sections and connections. Other helpers turn
 * addresses or POIs into coordinate-type points when the client settings do not support their ids,
 * check whether a point carries usable times, and rescale location weights. CleanUp runs
 * MergeSubsequentWalks before RemoveSectionStartDestFromIntermediate on each connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralranor.TravelEnquiry.Contracts;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;

namespace Ralranor.TravelEnquiry.Utilities
{
    public static class TravelEnquiryExtensions
    {
        /// <summary>
        /// Adds only keys that the source does not already have, so existing entries keep their
        /// values and duplicates never throw; a null collection throws before anything is added.
        /// </summary>
        public static void AddRange<T,S>(this Dictionary<T,S> source, Dictionary<T,S> collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException("Collection is null");
            }
            else
            {
                foreach (var item in collection)
                {
                    if (!source.ContainsKey(item.Key))
                    {
                        source.Add(item.Key, item.Value);
                    }
                }
            }
        }

        // Fixed connection (as part of resulting tree):
        // Shifts type TL to coordinate if setting does not support type TL connection
        public static TravelPoint ConvertedTravelPoint(this TravelPoint travelPoint, ITravelEnquiryClient adapter)
        {
            // Keeps the original point unless it is an Address and the client lacks address-id
            // support, or a POI and the client lacks POI-id support; only those two cases are
            // converted.
            if (!((travelPoint.Type == TypedLocationTypeEnum.Address && !adapter.Settings.IsSupported(SupportedFeaturesEnum.SupportsAddressIdForConnection)) ||
                (travelPoint.Type == TypedLocationTypeEnum.POI && !adapter.Settings.IsSupported(SupportedFeaturesEnum.SupportsPoiIdForConnection))))
            {
                return travelPoint;
            }
            // Only the times, dwell time and Geo carry over to the coordinate point; its name and
            // other details are not copied.
            var newTravelPoint = new TravelPoint(TypedLocationTypeEnum.Coordinate)
            {
                Arrival = travelPoint.Arrival,
                Departure = travelPoint.Departure,
                DwellTimeInMinutes = travelPoint.DwellTimeInMinutes,
                Geo = travelPoint.Geo
            };
            return newTravelPoint;
        }

        public static List<TypedLocation> AllStations(this List<Section> sections)
        {
            List<TypedLocation> stations = new List<TypedLocation>();           

            // Walk sections are skipped, so their endpoints only appear if a non-walk section also
            // lists them.
            foreach (var section in sections.Where(s => s.Course.Type != MoTTypeEnum.Walk).ToList())
            {
                stations.Add(section.Start); 
                if(section.Stations != null && section.Stations.Count > 0)
                {
                    stations.AddRange(section.Stations);
                }
                
                stations.Add(section.Destination); 
            }

            // Only Stop-type entries survive, so addresses, POIs and coordinates at section ends
            // drop out here.
            stations = stations.Where(s => s.Type == TypedLocationTypeEnum.Stop).ToList();

            // Deduplication only happens when every stop has a non-blank Ifopt; an empty list also
            // passes this check and comes back empty.
            if (stations.Where(s => !string.IsNullOrWhiteSpace(s.Ifopt)).ToList().Count == stations.Count)
            {
                // Rewrites Ifopt on the shared location objects themselves, so the sections passed
                // in see the shortened value afterwards.
                stations.ForEach(s => s.Ifopt = new Ifopt(s.Ifopt).GetElements(0, 3));
                // Keeps the first stop of each group of equal shortened Ifopt values, in the order
                // in which the groups first appear.
                return stations.GroupBy(s => s.Ifopt).Select(g => g.First()).ToList();
            }

            return stations;
        }

        public static List<MoTTypeEnum> InvolvedMoTs(this List<Section> sections)
        {
            return sections.Select(s => s.Course.Type).Distinct().ToList();
        }

        public static List<Operator> GetOperators(this List<Section> sections)
        {
            // Operators count as equal when their ToString results match, and the first one met is
            // kept.
            return sections.Where(s => s.Course.Type != MoTTypeEnum.Walk && s.Course.ServiceOperator != null)
                .Select(s => s.Course.ServiceOperator).GroupBy(o => o.ToString()).Select(g => g.First()).ToList();
        }

        public static List<ConnectionAbstract> GetAbstract(this IEnumerable<Connection> connections)
        {
            // Only connections whose scheduled start departure and scheduled destination arrival
            // are both set and not DateTime.MinValue pass, which is what makes the casts below
            // succeed.
            return connections.ToList().Where(connection => connection.Start?.Departure?.Scheduled != null && connection.Start?.Departure?.Scheduled != DateTime.MinValue && connection.Destination?.Arrival?.Scheduled != null && connection.Destination?.Arrival?.Scheduled != DateTime.MinValue)
                .Select(connection => new ConnectionAbstract(connection.ConnectionIdentifier, (DateTime)connection.Start.Departure.Scheduled, (DateTime)connection.Destination.Arrival.Scheduled)).ToList();
        }

        /// <summary>
        /// Builds a new Coordinate-type location that carries only Name and Geo from the source.
        /// </summary>
        public static TypedLocation ToTypeCoordinate(this TypedLocation typedLocation, bool diffuseForTestPurposes = false)
        {
            var coordinateLocation = new TypedLocation(TypedLocationTypeEnum.Coordinate)
            {
                Name = typedLocation.Name,
                Geo = typedLocation.Geo
            };
            if (coordinateLocation.Geo != null)
            {
                if (diffuseForTestPurposes)
                {
                    // The test offset scales latitude up and longitude down, for example latitude
                    // 50.0 becomes 50.005.
                    coordinateLocation.Geo.Latitude *= 1.0001;
                    coordinateLocation.Geo.Longitude /= 1.0001;
                }
            }

            return coordinateLocation;
        }

        public static TravelPoint ToTypeCoordinate(this TravelPoint travelPoint, bool diffuseForTestPurposes = false)
        {
            // Converts through the TypedLocation overload first, then copies the travel-point-only
            // data onto the result.
            var coordinateLocation = new TravelPoint(((TypedLocation)travelPoint).ToTypeCoordinate(diffuseForTestPurposes))
            {
                Services = travelPoint.Services,
                LocationDetails = travelPoint.LocationDetails,
                Information = travelPoint.Information,
                Arrival = travelPoint.Arrival,
                Departure = travelPoint.Departure,
                DwellTimeInMinutes = travelPoint.DwellTimeInMinutes
            };
            return coordinateLocation;
        }

        private static void RemoveStartDestWalksFromHereToHere(this Connection connection)
        {
        }

        private static void MergeSubsequentWalks(this Connection connection)
        {
            // The value -1 means keep scanning and 0 means done; a merge always sets the index to
            // at least 1, so it cannot be mistaken for the exit value.
            int index = -1;
            while (index == -1)
            {
                // Each pass stops at the first pair of adjacent walks, so Walk, Walk, Walk, Bus
                // takes two merging passes and a third pass that finds nothing.
                for (int i = 0; i < connection.Sections.Count - 1; i++)
                {
                    Section section1 = connection.Sections.ElementAt(i);
                    Section section2 = connection.Sections.ElementAt(i + 1);
                    if (section1.Course.Type == MoTTypeEnum.Walk && section2.Course.Type == MoTTypeEnum.Walk)
                    {
                        // The second walk is folded into the first: the first takes the later
                        // destination, and distance and duration are summed.
                        section1.Destination = section2.Destination;
                        section1.Course.Distance += section2.Course.Distance;
                        if (section1.Information != null)
                            section1.Information.AddRange((section2.Information ?? new List<TravelInformation>()));
                        else
                        {
                            section1.Information = new List<TravelInformation>();
                            // Information and Way are appended in section order, and a missing
                            // list on either side counts as empty.
                            section1.Information.AddRange((section2.Information ?? new List<TravelInformation>()));
                        }
                        if (section1.Way == null)
                            section1.Way = section2.Way;
                        else
                            section1.Way.AddRange((section2.Way ?? new List<Coordinate>()));
                        section1.Course.Duration += section2.Course.Duration;
                        index = i + 1;
                        break;
                    }
                }

                if (index != -1)
                {
                    // The list is only changed after the for loop has been left, so no iteration
                    // runs over a modified index range.
                    connection.Sections.RemoveAt(index);
                    index = -1;
                }
                else
                {
                    index = 0;
                }
            }

        }

        private static void RemoveSectionStartDestFromIntermediate(this Connection connection)
        {
            foreach (var section in connection.Sections)
            {
                // Drops the first intermediate stop when its name equals the section start, and
                // only for Stop-type starts; names alone decide the match.
                if (section.Stations != null && section.Stations.Count > 0 && section.Start.Type == TypedLocationTypeEnum.Stop)
                {
                    if (section.Start.Name == section.Stations.FirstOrDefault()?.Name)
                    {
                        section.Stations.RemoveAt(0);
                    }
                }
                // Count is tested again because the removal above may have emptied a one-element
                // list.
                if (section.Stations != null && section.Stations.Count > 0 && section.Destination.Type == TypedLocationTypeEnum.Stop)
                {
                    if (section.Destination.Name == section.Stations.LastOrDefault()?.Name)
                    {
                        section.Stations.RemoveAt(section.Stations.Count - 1);
                    }
                }
            }
        }

        public static void CleanUp(this Connection connection) //remove / merge some inconsistent sections
        {
            MergeSubsequentWalks(connection);
            RemoveSectionStartDestFromIntermediate(connection);
        }

        public static void CleanUp(this List<Connection> connections)
        {
            connections.ForEach(c =>
            {
                c.CleanUp();
            });
        }

        public static void UpdateGeo(this List<Connection> connections)
        {
            foreach (var connection in connections)
            {
                // Section endpoints without Geo take the first or last point of the section's Way,
                // if it has one.
                connection.Sections.Where(s => s.Start.Geo == null && s.Way?.Count > 0).ToList().ForEach(s => s.Start.Geo = s.Way.First());
                connection.Sections.Where(s => s.Destination.Geo == null && s.Way?.Count > 0).ToList().ForEach(s => s.Destination.Geo = s.Way.Last());

                // Runs after the section fill so that the connection endpoints can inherit it; it
                // expects at least one section, because First and Last throw on an empty list.
                if (connection.Start.Geo == null)
                    connection.Start.Geo = connection.Sections.First().Start.Geo;
                if (connection.Destination.Geo == null)
                    connection.Destination.Geo = connection.Sections.Last().Destination.Geo;
            }
        }

        public static TypedLocationTypeEnum ToLocationType(this Ifopt ifopt)
        {
            // Only a first element of exactly "poiID" gives POI; every other Ifopt counts as a
            // Stop.
            if (ifopt.GetElements(0, 1) == "poiID")
                return TypedLocationTypeEnum.POI;
            return TypedLocationTypeEnum.Stop;
        }

        public static bool IsValid(this TravelPoint travelPoint)
        {
            if (travelPoint == null)
                return false;
            else
            {
                // A point is valid when any of its four scheduled or estimated times is set and is
                // not DateTime.MinValue; a null point is invalid.
                List<DateTime?> validDateTimes = new List<DateTime?>();
                validDateTimes.Add(travelPoint.Arrival?.Scheduled);
                validDateTimes.Add(travelPoint.Arrival?.Estimated);
                validDateTimes.Add(travelPoint.Departure?.Scheduled);
                validDateTimes.Add(travelPoint.Departure?.Estimated);

                foreach(var dateTime in validDateTimes)
                {
                    if(dateTime != null)
                    {
                        var newDateTime = dateTime;
                        if (newDateTime != null && newDateTime != DateTime.MinValue)
                            return true;
                    }
                }
            }
            return false;
        }

        public static SpecificLocationTypeEnum GetMoTSpecificLocationType(this MoTTypeEnum motType)
        {
            switch (motType)
            {
                case MoTTypeEnum.ExpressBus:
                case MoTTypeEnum.RegionalBus:
                case MoTTypeEnum.AirportShuttle:
                case MoTTypeEnum.CityBus:
                case MoTTypeEnum.CustomBus:
                case MoTTypeEnum.InterregionalBus:
                    return SpecificLocationTypeEnum.Bay;

                case MoTTypeEnum.HighSpeedTrain:
                case MoTTypeEnum.RegionalExpress:
                case MoTTypeEnum.RegionalTrain:
                case MoTTypeEnum.SuburbanTrain:
                case MoTTypeEnum.Underground:
                    return SpecificLocationTypeEnum.Platform;

                case MoTTypeEnum.Ferry:
                    return SpecificLocationTypeEnum.Pier;

                case MoTTypeEnum.Tram:
                    return SpecificLocationTypeEnum.PlatformTram;

                case MoTTypeEnum.FunicularService:
                    return SpecificLocationTypeEnum.Platform;
            }
            // Walk and any mode not listed above fall through to UnknownOrAll.
            return SpecificLocationTypeEnum.UnknownOrAll;
        }

        public static void UpdateTrackType(this Section section)
        {
            if (section != null)
            {
                // A null Course gives UnknownOrAll, so nothing is changed.
                SpecificLocationTypeEnum specificType = section.Course?.Type.GetMoTSpecificLocationType() ?? SpecificLocationTypeEnum.UnknownOrAll;
                if(specificType != SpecificLocationTypeEnum.UnknownOrAll)
                {
                    // The start departure and destination arrival are used without null checks,
                    // while intermediate stops are only updated where the arrival or departure
                    // exists.
                    section.Start.Departure.TrackType = specificType;
                    section.Destination.Arrival.TrackType = specificType;
                    section.Stations?.Where(tp => tp.Arrival != null).ToList().ForEach(tp => tp.Arrival.TrackType = specificType);
                    section.Stations?.Where(tp => tp.Departure != null).ToList().ForEach(tp => tp.Departure.TrackType = specificType);
                }
            }
        }

        public static List<TypedLocation> NormalizedWeight(this List<TypedLocation> locations)
        {
            if(locations == null || locations.Count == 0)
            {
                return locations;
            }

            var minWeight = locations.Min(l => l.Weight);
            var maxWeight = locations.Max(l => l.Weight);

            // Returns the list unchanged when all weights are equal, which avoids dividing by
            // zero, or when the minimum is 0.
            if (minWeight ==  maxWeight || minWeight == 0)
            {
                return locations;
            }

            // In exact arithmetic the minimum maps to 1 and the maximum to 100: with min 2 and max
            // 6, 2 gives 1, 6 gives 100 and 4 gives 50.5.
            var multiplicator = 99 / (maxWeight - minWeight);
            var summand = (maxWeight - 100 * minWeight) / (maxWeight - minWeight);

            locations.ForEach(l =>
            {
                l.Weight = multiplicator * l.Weight + summand;
            });

            return locations;
        }
    }
}
