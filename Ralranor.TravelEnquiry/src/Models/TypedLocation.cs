/*
 * Models a place used in travel enquiries: a type, a name, an optional coordinate and a set of ids
 * keyed by namespace, plus rules for comparing and combining two such places. Ids are written with
 * SetId and read back with GetId. MergeWith folds another location's ids, name and coordinate into
 * this one, but only when MergedIds finds no conflicting id and the types match. Distance checks
 * go through the static DistanceTo in kilometres, while HasTheSameLocationGPS, HasTheSameName and
 * HasCommonIdWith offer other matching tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Utilities;
using Ralranor.TravelEnquiry.Contracts;
using Ralranor.TravelEnquiry.TypeConverter;

namespace Ralranor.TravelEnquiry.Models
{
    /// <summary>
    /// Null-valued properties such as Geo, Information or LocationDetails are left out when the
    /// object is serialised.
    /// </summary>
    [JsonObjectAttribute(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class TypedLocation
    {
        /// <summary>
        /// Starts with an empty Id dictionary so SetId can add entries straight away; the type
        /// defaults to UnknownOrAll.
        /// </summary>
        public TypedLocation()
        {
            Id = new Dictionary<string, string>();
            Type = TypedLocationTypeEnum.UnknownOrAll;
        }

        public TypedLocation(TypedLocationTypeEnum type)
        {
            Id = new Dictionary<string, string>();
            Type = type;
        }

        /// <summary>
        /// The id is stored only when a client is given, under the client's primary namespace; with
        /// a null client the location keeps an empty Id.
        /// </summary>
        public TypedLocation(TypedLocationTypeEnum type, String id, ITravelEnquiryClient client, String name = null)
        {
            Id = new Dictionary<string, string>();
            Type = type;
            Name = name;
            if (client != null)
            {
                SetId(id, client.Settings.Namespace);
            }
        }

        /// <summary>
        /// The new object shares the same Id dictionary instance as origin, so a later SetId on
        /// either one is seen by both until MergeWith replaces it. Information, LocationDetails,
        /// Weight and Ifopt are not copied.
        /// </summary>
        public TypedLocation(TypedLocation origin)
        {
            Id = origin.Id;
            Name = origin.Name;
            Type = origin.Type;
            Geo = origin.Geo;
        }

        public Coordinate Geo { get; set; }

        [JsonConverter(typeof(CaseSensitiveDictionaryConverter<Dictionary<string, string>>))]
        public Dictionary<string, string> Id { get; set; }

        public string Information { get; set; }

        public Dictionary<LocationDetailsEnum, string> LocationDetails { get; set; }

        public string Name { get; set; }

        public TypedLocationTypeEnum Type { get; set; }

        public double Weight { get; set; }

        /// <summary>
        /// Spherical law of cosines on inputs in degrees: the central angle is turned back into
        /// degrees, scaled to miles, then converted by unit. Example: (0,0) to (1,0) gives 1
        /// degree, 60 × 1.1515 = 69.09 miles, × 1.609344 ≈ 111.19 km. An unrecognised unit falls
        /// through and returns miles.
        /// </summary>
        public static double DistanceTo(double lat1, double lon1, double lat2, double lon2, char unit = 'K')
        {
            double rlat1 = Math.PI * lat1 / 180;
            double rlat2 = Math.PI * lat2 / 180;
            double theta = lon1 - lon2;
            double rtheta = Math.PI * theta / 180;

            double dist = Math.Sin(rlat1) * Math.Sin(rlat2) + Math.Cos(rlat1) * Math.Cos(rlat2) * Math.Cos(rtheta);
            // Rounding can push the cosine slightly above 1 for identical points, so it is
            // clamped before Acos.
            dist = Math.Max(-1.0, Math.Min(1.0, dist));
            dist = Math.Acos(dist);
            dist = dist * 180 / Math.PI;
            dist = dist * 60 * 1.1515;

            switch (unit)
            {
                case 'K': // Kilometers
                    return dist * 1.609344;

                case 'N': // Nautical Miles
                    return dist * 0.8684;

                case 'M': // Miles
                    return dist;
            }

            return dist;
        }

        /// <summary>
        /// Returns kilometres, the default unit, or positive infinity when either side or either
        /// coordinate is missing, so every distance threshold test then fails.
        /// </summary>
        public double DistanceToLocation(TypedLocation theOther)
        {
            if (theOther == null || theOther.Geo == null || this.Geo == null)
            {
                return double.PositiveInfinity;
            }
            return TypedLocation.DistanceTo(this.Geo.Latitude, this.Geo.Longitude, theOther.Geo.Latitude, theOther.Geo.Longitude);
        }

        /// <summary>
        /// Weight is compared exactly and the Id comparison is delegated to
        /// TravelEnquiryTypeConverter.IsEqualTo; Information, LocationDetails and Ifopt play no
        /// part.
        /// </summary>
        public override bool Equals(object obj)
        {
            TypedLocation other = obj as TypedLocation;
            if (other == null)
            {
                return false;
            }
            bool returnValue = (this.Geo == null || this.Geo.Equals(other.Geo))
                && TravelEnquiryTypeConverter.IsEqualTo(this.Id, other.Id)
                && String.Equals(this.Name, other.Name)
                && this.Type.Equals(other.Type)
                && this.Weight.Equals(other.Weight);

            return returnValue;
        }

        /// <summary>
        /// FNV-style mixing of offset basis and prime. Information and LocationDetails are not
        /// hashed, as Equals ignores them. Geo is skipped by Equals when null, so equal objects
        /// can still get different hashes.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = unchecked((int)2166136261);
            hash = hash * 16777619 ^ (this.Geo != null ? this.Geo.GetHashCode() : 0);
            hash = hash * 16777619 ^ (this.Id != null ? TravelEnquiryTypeConverter.GetHashCode2(this.Id) : 0);
            hash = hash * 16777619 ^ (this.Name != null ? this.Name.GetHashCode() : 0);
            hash = hash * 16777619 ^ this.Type.GetHashCode();
            hash = hash * 16777619 ^ this.Weight.GetHashCode();
            return hash;
        }

        /// <summary>
        /// The owner key is matched case-insensitively and the first match in dictionary order
        /// wins, whereas SetId stores keys with their exact case. After SetId("1", "Default") and
        /// SetId("2", "default") both entries exist and GetId returns one of them. No match gives
        /// an empty string, not null.
        /// </summary>
        public String GetId(String owner = "Default")
        {
            String returnValue = String.Empty;
            var key = this.Id?.Keys?.Where(k => k?.Equals(owner, StringComparison.InvariantCultureIgnoreCase) == true).FirstOrDefault();
            String tmp = null;
            if (key != null && !String.IsNullOrWhiteSpace(key) && this.Id.TryGetValue(key, out tmp))
            {
                returnValue = tmp;
            }
            return returnValue;
        }

        public string Ifopt { get; set; }

        public String GetLocationDetail(LocationDetailsEnum e)
        {
            if (this.LocationDetails == null)
            {
                return null;
            }
            String returnValue = null;
            if (!this.LocationDetails.TryGetValue(e, out returnValue))
            {
                return null;
            }
            return returnValue;
        }

        /// <summary>
        /// Returns true as soon as one namespace key exists on both sides with the same value,
        /// compared case-sensitively; differing values under other keys do not matter. Example:
        /// {A:1, B:2} and {B:2, C:3} share B.
        /// </summary>
        public Boolean HasCommonIdWith(TypedLocation theOther)
        {
            foreach (var key in this.Id.Keys)
            {
                String thisValue = null;
                if (theOther.Id.ContainsKey(key) && this.Id.TryGetValue(key, out thisValue))
                {
                    // theOthersValue holds this location's value, and thisValue is then reused to
                    // receive the other location's value.
                    String theOthersValue = thisValue;
                    if (theOther.Id.TryGetValue(key, out thisValue) && theOthersValue.Equals(thisValue))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Converts the kilometre distance to metres before comparing. Two missing coordinates
        /// count as the same place, while one missing gives infinity and so false. Example: 0.03 km
        /// becomes 30 m, under the default 50 m.
        /// </summary>
        public Boolean HasTheSameLocation(TypedLocation theOther, double maxDistanceInMeters = 50)
        {
            if (this.Geo == null && theOther.Geo == null)
            {
                return true;
            }
            return 1000 * this.DistanceToLocation(theOther) < maxDistanceInMeters;
        }

        /// <summary>
        /// Compares latitude and longitude separately in degrees, so the tolerance forms a square
        /// rather than a circle; a coordinate missing on only one side gives false.
        /// </summary>
        public Boolean HasTheSameLocationGPS(TypedLocation theOther, double deviation = 0.00001)
        {
            if (this.Geo == null && theOther.Geo == null)
            {
                return true;
            }
            if (this.Geo != null && theOther.Geo != null && Math.Abs(this.Geo.Longitude - theOther.Geo.Longitude) <= deviation && Math.Abs(this.Geo.Latitude - theOther.Geo.Latitude) <= deviation)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Every character of excludedCharacters is stripped from both names before a lower-case
        /// comparison; with " ," as the set, "Bern, Bahnhof" and "bernbahnhof" match. Two null
        /// names count as equal.
        /// </summary>
        public Boolean HasTheSameName(TypedLocation theOther, String excludedCharacters = " \\t(),")
        {
            if (this.Name == null && theOther.Name == null)
            {
                return true;
            }
            if (this.Name == null || theOther.Name == null)
            {
                return false;
            }
            var thisName = RemoveExcludedCharacters(this.Name, excludedCharacters);
            var otherName = RemoveExcludedCharacters(theOther.Name, excludedCharacters);
            if (thisName.ToLower().Equals(otherName.ToLower()))
            {
                return true;
            }
            return false;
        }

        public Boolean MatchesName(String frag)
        {
            if (frag == null)
            {
                return false;
            }
            // Case-insensitive substring test; an empty fragment matches any non-null name.
            return this.Name != null && this.Name.ToLower().Contains(frag.ToLower());
        }

        /// <summary>
        /// Nothing is changed unless the method returns true: the merged ids are built in a new
        /// dictionary and all fields are assigned together at the end. It returns false when an id
        /// key holds different values on the two sides or when the types differ. Information,
        /// LocationDetails and Weight are left as they are.
        /// </summary>
        public Boolean MergeWith(TypedLocation theOther, Boolean useOwnName = true, Boolean useOwnLoc = true)
        {

            var finalName = this.Name;
            var finalGeo = this.Geo;

            var mergedIds = this.MergedIds(theOther.Id);
            if (mergedIds == null)
            {
                return false;
            }

            if (this.Type != theOther.Type)
            {
                return false;
            }

            // Merge name
            // Up-merge empty own name with other name
            if ((string.IsNullOrEmpty(this.Name))
                && (!string.IsNullOrEmpty(theOther.Name)))
            {
                finalName = theOther.Name;
            }

            // Own name different from other name
            else if (this.Name != theOther.Name)
            {
                // Names that differ, including null against empty, are resolved by useOwnName.
                finalName = (useOwnName) ? this.Name : theOther.Name;
            }

            // don't overwrite own name with empty name
            else
            {
                finalName = this.Name;
            }


            // Merge geo
            // Up-merge empty own location with other location
            if (this.Geo == null)
            {
                finalGeo = theOther.Geo;
            }

            // Both point to different locations
            else if (this.Geo != null && theOther.Geo != null)
            {
                // A non-null own coordinate paired with a null other one reaches neither branch
                // and is kept unchanged.
                finalGeo = (useOwnLoc) ? this.Geo : theOther.Geo;
            }

            // Assign merge results
            this.Name = finalName;
            // This replaces any Id dictionary shared through the copy constructor with a fresh
            // one.
            this.Id = mergedIds;
            this.Geo = finalGeo;
            return true;
        }

        /// <summary>
        /// A null or empty id is ignored and leaves any existing entry in place; otherwise the
        /// value under the exact-case namespace key is set or replaced.
        /// </summary>
        public void SetId(String id, string nspace = "Default")
        {
            if (String.IsNullOrEmpty(id))
            {
                return;
            }
            String tmp = null;
            if (this.Id.TryGetValue(nspace, out tmp))
            {
                this.Id[nspace] = id;
                return;
            }
            this.Id.Add(nspace, id);
        }

        /// <summary>
        /// A null val removes the entry for e; the dictionary is created only when there is a value
        /// to store.
        /// </summary>
        public void SetLocationDetail(LocationDetailsEnum e, String val)
        {
            if ((this.LocationDetails == null) && (val == null))
            {
                return;
            }
            if (this.LocationDetails == null)
            {
                this.LocationDetails = new Dictionary<LocationDetailsEnum, string>();
            }
            String tmp = null;
            if (this.LocationDetails.TryGetValue(e, out tmp))
            {
                this.LocationDetails.Remove(e);
            }
            if (val != null)
            {
                this.LocationDetails.Add(e, val);
            }
        }

        public override string ToString()
        {
            // The Ifopt is shown only for stops; a missing Geo leaves the bracketed coordinate
            // fields empty.
            string subTxt = (this.Type == TypedLocationTypeEnum.Stop) ? this.Ifopt : "";
            return $" {this.Type}: {this.Name}({subTxt}), [{this.Geo?.Longitude}, {this.Geo?.Latitude}, {this.Geo?.Radius}]";
        }

        /// <summary>
        /// Starts from a copy of this location's ids and adds the other's keys; a key present on
        /// both sides with different values returns null to signal a conflict. Example: {A:1} with
        /// {A:1, B:2} gives {A:1, B:2}, while {A:1} with {A:3} gives null.
        /// </summary>
        private Dictionary<String, String> MergedIds(Dictionary<String, String> theOthersIds)
        {
            String tmp = null;
            var returnValue = new Dictionary<String, String>();
            foreach (var key in this.Id.Keys)
            {
                if (this.Id.TryGetValue(key, out tmp))
                {
                    returnValue.Add(key, tmp);
                }
            }
            // Zusammenfügung
            foreach (var key in theOthersIds.Keys)
            {
                // Den Schlüssel gibt's schon
                if (returnValue.ContainsKey(key))
                {
                    if (returnValue.TryGetValue(key, out tmp))
                    {
                        var thisValue = tmp;
                        if (theOthersIds.TryGetValue(key, out tmp) && !thisValue.Equals(tmp))
                        {
                            // hier passt was nicht
                            return null;
                        }
                    }
                }
                // Noch nicht enthalten: einfach hinzufügen
                else
                {
                    if (theOthersIds.TryGetValue(key, out tmp))
                    {
                        returnValue.Add(key, tmp);
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Removes every occurrence of each character in exclude, one character at a time.
        /// </summary>
        private String RemoveExcludedCharacters(String text, String exclude)
        {
            var returnValue = text;
            for (int i = 0; i < exclude.Length; i++)
            {
                returnValue = returnValue.Replace($"{exclude[i]}", "");
            }
            return returnValue;
        }
    }
}
