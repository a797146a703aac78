/*
 * Holds four strings and compares instances by value: two instances are equal when all four
 * strings are equal with ordinal string ==. The hash code mixes the same four fields, so equal
 * instances hash alike. The == and != operators route through object.Equals, which handles nulls
 * before calling the Equals override.
 */
namespace Ralranor.App.Module.VasWebApi.Domain.Models
{
    using System;
    using System.Collections.Generic;

    public class ViaTextResponseDomainModel : IEquatable<ViaTextResponseDomainModel>
    {
        /// <summary>
        /// Ident id
        /// </summary>
        public string Ident { get; set; }

        /// <summary>
        /// Via-text.
        /// </summary>
        public string ViaText { get; set; }

        /// <summary>
        /// Optional Text.
        /// </summary>
        public string DisplayText { get; set; }

        /// <summary>
        /// Optional SPNV Text.
        /// </summary>
        public string SpnvText { get; set; }

        public bool Equals(ViaTextResponseDomainModel other)
        {
            if (null == other)
            {
                return false;
            }

            return this.Ident == other.Ident
                   && this.ViaText == other.ViaText
                   && this.DisplayText == other.DisplayText
                   && this.SpnvText == other.SpnvText;
        }

        public override bool Equals(object obj)
        {
            var other = obj as ViaTextResponseDomainModel;
            // The cast to object keeps this null check from calling the overloaded ==, which would
            // lead straight back into Equals. The as cast yields null for other types, so the
            // result is false.
            return (object)other != null && this.Equals(other);
        }

        public override int GetHashCode()
        {
            var hashCode = -1453825424;
            // The default comparer hashes a null string to 0, so null fields are allowed.
            hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(this.Ident);
            hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(this.ViaText);
            hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(this.DisplayText);
            hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(this.SpnvText);
            return hashCode;
        }

        public static bool operator ==(ViaTextResponseDomainModel left, ViaTextResponseDomainModel right)
        {
            // object.Equals returns true when both are null and false when only one is null.
            // Otherwise it calls left.Equals(right).
            return object.Equals(left, right);
        }

        public static bool operator !=(ViaTextResponseDomainModel left, ViaTextResponseDomainModel right)
        {
            // Defined through ==, so the two operators always agree.
            return !(left == right);
        }
    }
}
