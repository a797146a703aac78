using System;
using Ralranor.TravelEnquiry.Definitions;

namespace Ralranor.TravelEnquiry.Models
{
    /// <summary>
    /// Product Information
    /// </summary>
    /// <seealso cref="TariffInfo" />
    public class ProductInfo : TariffInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProductInfo" /> class.
        /// </summary>
        /// <param name="t">The t.</param>
        public ProductInfo(TariffInfo t)
        {
            // Copies references; the lists are shared with the source TariffInfo. Name and
            // Description are left null.
            Stations = t.Stations;
            TariffUnits = t.TariffUnits;
            InvolvedMoT = t.InvolvedMoT;
            PriceLevels = t.PriceLevels;
            TariffOwnerId = t.TariffOwnerId;
            TarifVersion = t.TarifVersion;
            Context = t.Context;
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description { get; set; }

        /// <summary>
        /// Determines whether the specified <see cref="object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            ProductInfo o = obj as ProductInfo;
            if (o == null)
            {
                return false;
            }
            // A null Name or Description compares equal only to null.
            return base.Equals(o) && string.Equals(Name, o.Name) && string.Equals(Description, o.Description);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            int hash = 16777619;
            // The base hash is combined with Name and Description; a null value contributes 0.
            hash = (hash* -2128831035) ^ base.GetHashCode();
            hash = (hash * 16777619) ^ (Name == null ? 0 : Name.GetHashCode());
            hash = (hash * 16777619) ^ (Description == null ? 0 : Description.GetHashCode());
            return hash;
        }
    }
}
