using System;

namespace Ralranor.TravelEnquiry.Models
{
    /// <summary>
    /// Operator of a tariff/tariffunit
    /// </summary>
    /// <seealso cref="System.IEquatable{Operator}" />
    public class Operator : IEquatable<Operator>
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
        /// Empty strings instead of null keep ToString and Equals from throwing on a fresh
        /// instance.
        /// </summary>
        public Operator()
        {
            Id = "";
            Name = "";
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        ///   <c>true</c> if the current object is equal to the <paramref name="other" /> parameter; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(Operator other)
        {
            // Compares the formatted "Id (Name)" text, so two operators with the same Id but
            // different Names are not equal. A null other throws. GetHashCode is not overridden,
            // so hash-based collections still use reference identity.
            return this.ToString().Equals(other.ToString());
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Null and empty render the same, so an Id of null equals an Id of "". Example: Id
            // "80", Name null gives "80 ()".
            return (string.IsNullOrEmpty(Id) ? "" : Id) + " (" + (string.IsNullOrEmpty(Name) ? "" : Name) + ")";
        }
    }
}
