/*
 * Holds an address behind IAddress and gives it value equality. Two instances are equal when 14 of
 * the 16 properties match, and the hash code mixes exactly those 14, so equal addresses land in
 * the same bucket of a hash set or dictionary.
 */
using Ralranor.App.Module.Ticketing.Contracts.User;
// ReSharper disable ClassNeverInstantiated.Global

namespace Ralranor.App.Module.Ticketing.TicketingService.Models.Account
{
	public class Address : IAddress
	{
		public string Id { get; set; }
		public string InvoiceEmail { get; set; }
		public AddressType AddressType { get; set; }
		public bool IsCompanyAddress { get; set; }
		public string CompanyName { get; set; }
		public string Attn { get; set; }
		public string Firstname { get; set; }
		public string Lastname { get; set; }
		public string Salutation { get; set; }
		public string Street { get; set; }
		public string HouseNumber { get; set; }
		public string HouseNumberAddition { get; set; }
		public string Zip { get; set; }
		public string City { get; set; }
		public string CountryCode { get; set; }
		public string Addition { get; set; }

		/// <summary>
		/// Compares the fields one by one with string ==, which treats two nulls as equal.
		/// InvoiceEmail and CountryCode are not compared, so addresses that differ only there count
		/// as equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			// The as-cast gives null for null input and for any other IAddress implementation, so
			// the result is false rather than an exception.
			var addressObj = obj as Address;
			return addressObj != null && 
			       (Id == addressObj.Id
			        && Salutation == addressObj.Salutation
			        && City == addressObj.City
			        && HouseNumber == addressObj.HouseNumber
			        && HouseNumberAddition == addressObj.HouseNumberAddition
			        && Street == addressObj.Street
			        && Zip == addressObj.Zip
			        && AddressType == addressObj.AddressType
			        && Firstname == addressObj.Firstname
			        && Lastname == addressObj.Lastname
			        && IsCompanyAddress == addressObj.IsCompanyAddress
			        && CompanyName == addressObj.CompanyName
			        && Attn == addressObj.Attn
			        && Addition == addressObj.Addition);
		}

		/// <summary>
		/// Must stay in step with Equals. Because every property is settable, changing a compared
		/// field after the object is inserted into a hash set moves it to another bucket.
		/// </summary>
		public override int GetHashCode()
		{
			// Unchecked lets the repeated multiply by 397 wrap past int range instead of throwing.
			// For example, an Id hash of 5 and a null Salutation give 5*397 ^ 0 = 1985.
			unchecked
			{
				var hashCode = Id != null ? Id.GetHashCode() : 0;
				hashCode = (hashCode * 397) ^ (Salutation != null ? Salutation.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (City != null ? City.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (HouseNumber != null ? HouseNumber.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (HouseNumberAddition != null ? HouseNumberAddition.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (Street != null ? Street.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (Zip != null ? Zip.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (int) AddressType;
				hashCode = (hashCode * 397) ^ (Firstname != null ? Firstname.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (Lastname != null ? Lastname.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ IsCompanyAddress.GetHashCode();
				hashCode = (hashCode * 397) ^ (CompanyName != null ? CompanyName.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (Attn != null ? Attn.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (Addition != null ? Addition.GetHashCode() : 0);
				return hashCode;
			}
		}
	}
}
