/*
 * Holds tariff data: stations, tariff units, coordinates, modes, price levels, operators, owner
 * and version, plus a string-to-string MatchResult map that both constructors create empty. Equals
 * and GetHashCode use the lists, owner fields, version and Context but leave out Coordinates,
 * PriceIds and MatchResult. CompareTo orders instances by that hash code.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Utilities;

namespace Ralranor.TravelEnquiry.Models
{
    public class TariffInfo : IComparable, IEquatable<TariffInfo>
    {
        public TariffInfo()
        {
            MatchResult = new Dictionary<string, string>();
        }
        
        /// <summary>
        /// Passing null leaves Context at its default of null, the same result as the parameterless
        /// constructor.
        /// </summary>
        public TariffInfo(string context)
        {
            MatchResult = new Dictionary<string, string>();
            if (context != null)
                Context = context;
        }
        public List<TypedLocation> Stations { get; set; }
        public List<TypedLocation> TariffUnits { get; set; }
        public List<TypedLocation> Coordinates { get; set; }
        [Obsolete("use MatchResult instead")]
        public List<string> PriceIds { get; set; }
        public List<MoTTypeEnum> InvolvedMoT { get; set; }
        public List<PriceLevel> PriceLevels { get; set; }
        public string TariffOwnerId { get; set; }
        public string TariffOwnerName { get; set; }
        public string TarifVersion { get; set; }
        public string Context { get; set; }
        /// <summary>
        /// Both constructors set this to an empty dictionary, so it is non-null after construction
        /// unless a null is assigned later. It is serialized through
        /// CaseSensitiveDictionaryConverter.
        /// </summary>
        [JsonConverter(typeof(CaseSensitiveDictionaryConverter<Dictionary<string, string>>))]
        public Dictionary<string, string> MatchResult { get; set; }
        public List<Operator> Operators { get; set; }

        #region Equality

        /// <summary>
        /// Only hash codes are compared, so unequal objects whose hashes collide also give 0.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null)
            {
                // Any instance sorts after null.
                return 1;
            }
            return this.GetHashCode().CompareTo(obj.GetHashCode());
        }

        public bool Equals(TariffInfo other)
        {
            // The list properties use List<T>'s default equality, which compares references. Two
            // instances holding separate lists with the same items are therefore unequal, while
            // instances sharing the same list objects can be equal. Coordinates, PriceIds and
            // MatchResult are not compared.
            return other != null &&
                   EqualityComparer<List<TypedLocation>>.Default.Equals(Stations, other.Stations) &&
                   EqualityComparer<List<TypedLocation>>.Default.Equals(TariffUnits, other.TariffUnits) &&
                   EqualityComparer<List<MoTTypeEnum>>.Default.Equals(InvolvedMoT, other.InvolvedMoT) &&
                   EqualityComparer<List<PriceLevel>>.Default.Equals(PriceLevels, other.PriceLevels) &&
                   EqualityComparer<List<Operator>>.Default.Equals(Operators, other.Operators) &&
                   TariffOwnerId == other.TariffOwnerId &&
                   TariffOwnerName == other.TariffOwnerName &&
                   TarifVersion == other.TarifVersion &&
                   Context == other.Context ;
        }
        #pragma warning disable 612
        public override bool Equals(object obj)
        {
            // A null argument, or any object that is not a TariffInfo, becomes null through the
            // cast and yields false.
            return Equals(obj as TariffInfo);
        }

        public override int GetHashCode()
        {
            // Each field that Equals compares is folded in turn: the running value is multiplied
            // and the field's hash is added. A null field adds 0. Because lists hash by reference,
            // the result follows list identity just as Equals does.
            var hashCode = 260978205;
            hashCode = hashCode * -1521134295 + EqualityComparer<List<TypedLocation>>.Default.GetHashCode(Stations);
            hashCode = hashCode * -1521134295 + EqualityComparer<List<TypedLocation>>.Default.GetHashCode(TariffUnits);
            hashCode = hashCode * -1521134295 + EqualityComparer<List<MoTTypeEnum>>.Default.GetHashCode(InvolvedMoT);
            hashCode = hashCode * -1521134295 + EqualityComparer<List<PriceLevel>>.Default.GetHashCode(PriceLevels);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(TariffOwnerId);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(TariffOwnerName);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(TarifVersion);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Context);
            hashCode = hashCode * -1521134295 + EqualityComparer<List<Operator>>.Default.GetHashCode(Operators);
            return hashCode;
        }
        #pragma warning restore 612
        #endregion

    }
}
