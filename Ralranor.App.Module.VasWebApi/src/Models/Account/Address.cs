/*
 * Holds a postal address with person and company fields, checks whether the fields needed for
 * delivery are filled, copies it and formats it as three text lines. Equality and the hash code
 * compare values across every property except Email. Any property added later has to go into both
 * Equals and GetHashCode so that equal addresses keep equal hashes.
 */
using System;

namespace Ralranor.App.Module.VasWebApi.Models.Account
{
    public class Address
    {
        #region Public Consts
        /// <summary>
        /// Reference values for Salutation. The property itself is a free string, and nothing in
        /// this class limits it to these two.
        /// </summary>
        public const string MaleSalutation = "Sir";
        public const string FemaleSalutation = "Madam";
        #endregion

        #region Public Properties

        public string Ident { get; set; }
        public string Salutation { get; set; }
        public string Degree { get; set; }
        public string City { get; set; }
        public string HouseNumber { get; set; }
        public string HouseNumberAddition { get; set; }
        public string Street { get; set; }
        public string Zip { get; set; }
        public AddressTypes Type { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        /// <summary>
        /// Email takes no part in Equals or GetHashCode, so changing it does not change how an
        /// address behaves in sets or dictionary keys.
        /// </summary>
        public string Email { get; set; }
        public string Addition { get; set; }

        /// <summary>
        /// If true, <see cref="CompanyName"/>, <see cref="Attn"/> must be filled
        /// </summary>
        public bool IsCompanyAddress { get; set; }

        public string CompanyName { get; set; }
        public string Attn { get; set; }

        /// <summary>
        /// Null means no birth date. In Equals two nulls count as equal, and null never equals a
        /// set date.
        /// </summary>
        public DateTime? BirthDate { get; set; }

        #endregion

        #region Public Methods
        /// <summary>
        /// True, if we have all the data to use this address object in an order, post, invoice or anything which needs a complete addess
        /// </summary>
        /// <returns></returns>
        public bool CheckCompleteness()
        {
            // Each of these six fields needs at least one non-whitespace character. Salutation,
            // Email, Addition and the company fields are not checked, so a company address with
            // empty CompanyName and Attn can still pass.
            bool complete = !String.IsNullOrWhiteSpace(Firstname) &&
                            !String.IsNullOrWhiteSpace(Lastname) &&
                            !String.IsNullOrWhiteSpace(Zip) &&
                            !String.IsNullOrWhiteSpace(City) &&
                            !String.IsNullOrWhiteSpace(Street) &&
                            !String.IsNullOrWhiteSpace(HouseNumber);

            // as long as there is no way to fill company name and attn in our address forms, company is not really complete...
            return complete;
        }
		/// <summary>
		/// Makes a shallow copy with MemberwiseClone. Every property is a string, enum, bool or
		/// nullable date, so the copy shares no mutable state with the source. A null argument
		/// throws NullReferenceException.
		/// </summary>
		public static Address CreateCopy(Address addressToCopy)
        {
            var newAddress = (Address)addressToCopy.MemberwiseClone();
            return newAddress;
        }
        #endregion

        #region override Equals, GetHashCode, ==, !=
        /// <summary>
        /// Because of the as cast, null or a non-Address object gives false, while a derived type
        /// is compared on these fields alone. String == is ordinal and case-sensitive, so "Main St"
        /// and "main st" differ.
        /// </summary>
        public override bool Equals(object obj)
        {
            var compV = obj as Address;
            return compV != null &&
                   this.Ident == compV.Ident &&
                   this.Salutation == compV.Salutation &&
                   this.Degree == compV.Degree &&
                   this.City == compV.City &&
                   this.HouseNumber == compV.HouseNumber &&
                   this.HouseNumberAddition == compV.HouseNumberAddition &&
                   this.Street == compV.Street &&
                   this.Zip == compV.Zip &&
                   this.Type == compV.Type &&
                   this.Firstname == compV.Firstname &&
                   this.Lastname == compV.Lastname &&
                   this.BirthDate == compV.BirthDate &&
                   this.IsCompanyAddress == compV.IsCompanyAddress &&
                   this.CompanyName == compV.CompanyName &&
                   this.Attn == compV.Attn &&
                   this.Addition == compV.Addition;
        }

        public override int GetHashCode()
        {
            // unchecked lets the repeated multiply by 397 wrap on overflow. Null strings, Type 0,
            // a missing birth date and false all contribute 0, so a default address hashes to 0,
            // since every step is 0 * 397 ^ 0. The fields match those in Equals(object).
            unchecked
            {
                int hashCode = (Ident != null ? Ident.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Salutation != null ? Salutation.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Degree != null ? Degree.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (City != null ? City.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (HouseNumber != null ? HouseNumber.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (HouseNumberAddition != null ? HouseNumberAddition.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Street != null ? Street.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Zip != null ? Zip.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (int)Type;
                hashCode = (hashCode * 397) ^ (Firstname != null ? Firstname.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Lastname != null ? Lastname.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ BirthDate.GetHashCode();
                hashCode = (hashCode * 397) ^ IsCompanyAddress.GetHashCode();
                hashCode = (hashCode * 397) ^ (CompanyName != null ? CompanyName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Attn != null ? Attn.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Addition != null ? Addition.GetHashCode() : 0);
                return hashCode;
            }
        }

        /// <summary>
        /// Compares the same fields as Equals(object), using explicit ordinal string comparison.
        /// other must not be null.
        /// </summary>
        protected bool Equals(Address other)
        {
            return string.Equals(Ident, other.Ident, StringComparison.Ordinal) &&
                   string.Equals(Salutation, other.Salutation, StringComparison.Ordinal) &&
                   string.Equals(Degree, other.Degree, StringComparison.Ordinal) &&
                   string.Equals(City, other.City, StringComparison.Ordinal) &&
                   string.Equals(HouseNumber, other.HouseNumber, StringComparison.Ordinal) &&
                   string.Equals(HouseNumberAddition, other.HouseNumberAddition, StringComparison.Ordinal) &&
                   string.Equals(Street, other.Street, StringComparison.Ordinal) &&
                   string.Equals(Zip, other.Zip, StringComparison.Ordinal) &&
                   string.Equals(Firstname, other.Firstname, StringComparison.Ordinal) &&
                   string.Equals(Lastname, other.Lastname, StringComparison.Ordinal) &&
                   string.Equals(CompanyName, other.CompanyName, StringComparison.Ordinal) &&
                   string.Equals(Attn, other.Attn, StringComparison.Ordinal) &&
                   string.Equals(Addition, other.Addition, StringComparison.Ordinal) &&
                   Type == other.Type &&
                   IsCompanyAddress == other.IsCompanyAddress &&
                   this.BirthDate.Equals(other.BirthDate);
        }

        #endregion

        public string GetFormattedAddressString()
        {
            // Builds three lines joined by " \n", so the first two lines each end with a space,
            // and string.Concat treats null parts as empty. For Firstname "A", Lastname "B",
            // Street "Main", HouseNumber "5", no addition, Zip "123" and City "X", the result is
            // "A B \nMain 5  \n123 X".
            return string.Concat(this.Firstname, " ",
                                           this.Lastname, " \n",
                                           this.Street, " ",
                                           this.HouseNumber, " ",
                                           this.HouseNumberAddition, " \n",
                                           this.Zip, " ",
                                           this.City);
        }

    }
}
