/*
 * A postal address: id, type, company flag and name with attn, the person's name and salutation,
 * street, house number, zip, city and country code.
 */
namespace Ralranor.App.Module.Ticketing.Contracts.User
{
    public interface IAddress
    {
        string Id { get; }

        string InvoiceEmail { get; }

        AddressType AddressType { get; }

        bool IsCompanyAddress { get; }

        string CompanyName { get; }

        string Attn { get; }

        string Firstname { get; }

        string Lastname { get; }

        /// <summary>
        /// A plain string, unlike the Salutations enum ITicketHolder uses.
        /// </summary>
        string Salutation { get; }

        string Street { get; }

        string HouseNumber { get; }

        string HouseNumberAddition { get; }

        /// <summary>
        /// Zip code
        /// </summary>
        string Zip { get; }

        string City { get; }

        string CountryCode { get; }

        string Addition { get; }     
    }
}
