/*
 * Represents an address as a flat record of settable properties that can be stored as a key-value
 * database entry, and converts between that record and the account model's address in both
 * directions. ToAddress builds a model Address from the stored fields, and the static FromAddress
 * copies an IAddress into a new entry. UserDatabaseEntry calls both methods for each address in a
 * user's address list.
 */
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Module.TicketingApp.Database.KeyValueEntries
{
    public class AddressDatabaseEntry : IKeyValueDatabaseEntry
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
        /// Builds a new Address and copies every stored field across one to one. A field added to
        /// this class must also be added here and in FromAddress, or it is lost on the round trip.
        /// </summary>
        public IAddress ToAddress()
        {
            return new Address
            {
                Addition = Addition,
                AddressType = AddressType,
                Attn = Attn,
                City = City,
                CompanyName = CompanyName,
                CountryCode = CountryCode,
                Firstname = Firstname,
                HouseNumber = HouseNumber,
                HouseNumberAddition = HouseNumberAddition,
                Id = Id,
                InvoiceEmail = InvoiceEmail,
                IsCompanyAddress = IsCompanyAddress,
                Lastname = Lastname,
                Salutation = Salutation,
                Street = Street,
                Zip = Zip,
            };
        }

        /// <summary>
        /// Returns null for a null address instead of throwing, so a null element in a user's
        /// address list becomes a null entry. Otherwise it copies each IAddress property into a new
        /// entry.
        /// </summary>
        public static AddressDatabaseEntry FromAddress(IAddress address)
        {
            if (address == null)
            {
                return null;
            }

            return new AddressDatabaseEntry
            {
                Addition = address.Addition,
                AddressType = address.AddressType,
                Attn = address.Attn,
                City = address.City,
                CompanyName = address.CompanyName,
                CountryCode = address.CountryCode,
                Firstname = address.Firstname,
                HouseNumber = address.HouseNumber,
                HouseNumberAddition = address.HouseNumberAddition,
                Id = address.Id,
                InvoiceEmail = address.InvoiceEmail,
                IsCompanyAddress = address.IsCompanyAddress,
                Lastname = address.Lastname,
                Salutation = address.Salutation,
                Street = address.Street,
                Zip = address.Zip,
            };
        }
    }
}
