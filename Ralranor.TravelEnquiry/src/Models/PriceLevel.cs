using System;

namespace Ralranor.TravelEnquiry.Models
{
    /// <summary>
    /// Tariff Price Level
    /// </summary>
    public class PriceLevel
    {

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>
        /// The id.
        /// </value>
        public string Id { get; set; }
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Determines whether the specified <see cref="object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Equality uses Id only; Name is ignored.
            PriceLevel price = obj as PriceLevel;
            if (price == null)
            {
                return false;
            }
            // A null Id is never equal, not even to itself.
            return Id?.Equals(price?.Id ?? "") ?? false;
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
            // The hash uses Id only, matching Equals.
            // A null Id throws. Integer overflow wraps silently.
            hash = (hash * -2128831035) ^ Id.GetHashCode();
            hash = hash * 16777619;
            return hash;
        }
    }
}
