/*
 * Read-only address record. AddressType marks whether it is an account, invoice or shipping
 * address, and IsCompanyAddress flags a company address.
 */
namespace Ralranor.App.Module.VasWebApi.Models.Shop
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
        string Salutation { get; }
        string Street { get; }
        /// <summary>
        /// The house number is split from its addition, and both are kept apart from the street.
        /// </summary>
        string HouseNumber { get; }
        string HouseNumberAddition { get; }
        string Zip { get; }
        string City { get; }
        string CountryCode { get; }
        string Addition { get; }
    }
}
