/*
 * Codes for why editing an address failed. The names follow CreateAddressError but the values
 * shift, as there is no missing-field group: CityMaxLengthExceeded is 21 here and 31 there, so
 * casting one enum to the other changes the meaning.
 */
namespace Ralranor.App.Module.Ticketing.Contracts.User
{
    public enum EditAddressError
    {
        /// <summary>
        /// Null below aliases this value, so Null means no error, not a missing value.
        /// </summary>
        NoError = 0,
        /// <summary>
        /// NotFound, named below, takes this value, 1.
        /// </summary>
        AddressNotExistent = 1,

        MissingAddressData = 2,

        FirstNameAddressTooShort = 3,

        LastNameAddressTooShort = 4,

        InvalidFirstName = 5,

        InvalidLastName = 6,

        InvalidStreetName = 7,

        InvalidCityName = 8,

        InvalidHouseNumber = 9,

        InvalidHouseNumberAddition = 10,

        InvalidZip = 11,

        InvalidCompanyName = 12,

        /// <summary>
        /// Length limit codes run 13 to 21, each matched by a CharactersExceed alias below.
        /// </summary>
        CompanyNameMaxLengthExceeded = 13,

        FirstNameMaxLengthExceeded = 14,

        LastNameMaxLengthExceeded = 15,

        InvoiceEmailMaxLengthExceeded = 16,

        StreetMaxLengthExceeded = 17,

        HouseNumberMaxLengthExceeded = 18,

        HouseNumberAdditionMaxLengthExceeded = 19,

        ZipMaxLengthExceeded = 20,

        CityMaxLengthExceeded = 21,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        Null = NoError, CityCharactersExceed = CityMaxLengthExceeded, CompanyNameCharactersExceed = CompanyNameMaxLengthExceeded, FirstnameCharactersExceed = FirstNameMaxLengthExceeded, HouseNumberAdditionCharactersExceed = HouseNumberAdditionMaxLengthExceeded, HouseNumberCharactersExceed = HouseNumberMaxLengthExceeded, InvoiceEmailCharactersExceed = InvoiceEmailMaxLengthExceeded, LastnameCharactersExceed = LastNameMaxLengthExceeded, StreetCharactersExceed = StreetMaxLengthExceeded, ZipCharactersExceed = ZipMaxLengthExceeded, InvalidAddress = 100,
        // Names the ticketing app (036) uses; aliases share the value of the member they name.
        NotFound = AddressNotExistent
    }
}
