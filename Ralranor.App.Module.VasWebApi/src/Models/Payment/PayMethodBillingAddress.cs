/*
 * Billing address for a pay method, implementing IAddress, with company, person and street fields
 * plus a country code and an invoice email.
 */
using Ralranor.App.Module.VasWebApi.Models.Shop;

namespace Ralranor.App.Module.VasWebApi.Models.Payment
{
    public class PayMethodBillingAddress : IAddress
    {
        public string Id { get; set; }
        public string InvoiceEmail { get; set; }
        public AddressType AddressType { get; set; }


        public bool IsCompanyAddress { get; set; }
        public string CompanyName { get; set; }
        public string Attn { get; set; }
       

        
        // person data
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string Salutation { get; set; }
       

        public string Street { get; set; }
        public string HouseNumber { get; set; }
        public string HouseNumberAddition { get; set; }
        public string Zip { get; set; }
        public string City { get; set; }
        /// <summary>
        /// Unlike the account Address model, this type has a country code and an invoice email but
        /// no Ident, Degree, Email or birth date. The two types therefore do not map to each other
        /// field for field.
        /// </summary>
        public string CountryCode { get; set; }
        public string Addition { get; set; }
    }
}
