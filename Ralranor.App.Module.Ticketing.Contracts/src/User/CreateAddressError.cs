/*
 * Codes for why creating an address failed. Values 1 and 2 report duplicates, 3 to 12 missing
 * fields, 13 to 22 too short or invalid values, and 23 to 31 fields over their maximum length; the
 * aliases below share these values.
 */
namespace Ralranor.App.Module.Ticketing.Contracts.User
{
    public enum CreateAddressError
    {
        /// <summary>
        /// Unspecified below aliases this value, so a passed check compares equal to NoError.
        /// </summary>
        NoError = 0,

        /// <summary>
        /// Duplicate, an alias below, takes this value, 1, not AddressAlreadyExistent's 2.
        /// </summary>
        AccountAddressAlreadyExistent = 1,

        AddressAlreadyExistent = 2,

        /// <summary>
        /// Missing-field codes run from here to MissingZip, 12; most Empty aliases below map onto
        /// them, for example ZipEmpty equals 12.
        /// </summary>
        MissingAddressData = 3,

        MissingCompanyName = 4,

        MissingAttn = 5,

        MissingFirstName = 6,

        MissingLastName = 7,

        MissingHouseNumber = 8,

        MissingSalutation = 9,

        MissingCity = 10,

        MissingStreet = 11,

        MissingZip = 12,

        FirstNameAddressTooShort = 13,

        LastNameAddressTooShort = 14,

        InvalidFirstName = 15,

        InvalidLastName = 16,

        InvalidStreetName = 17,

        InvalidCityName = 18,

        InvalidHouseNumber = 19,

        InvalidHouseNumberAddition = 20,

        InvalidZip = 21,

        InvalidCompanyName = 22,

        /// <summary>
        /// Length limit codes run 23 to 31, each with a CharactersExceed alias below, for example
        /// CityCharactersExceed is 31.
        /// </summary>
        CompanyNameMaxLengthExceeded = 23,

        FirstNameMaxLengthExceeded = 24,

        LastNameMaxLengthExceeded = 25,

        InvoiceEmailMaxLengthExceeded = 26,

        StreetMaxLengthExceeded = 27,

        HouseNumberMaxLengthExceeded = 28,

        HouseNumberAdditionMaxLengthExceeded = 29,

        ZipMaxLengthExceeded = 30,

        CityMaxLengthExceeded = 31,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        AlreadyExistingAddress = AddressAlreadyExistent, AttnEmpty = MissingAttn, CityEmpty = MissingCity, CompanyNameEmpty = MissingCompanyName, FirstnameEmpty = MissingFirstName, LastnameEmpty = MissingLastName, HouseNumberEmpty = MissingHouseNumber, StreetEmpty = MissingStreet, ZipEmpty = MissingZip, CityCharactersExceed = CityMaxLengthExceeded, CompanyNameCharactersExceed = CompanyNameMaxLengthExceeded, FirstnameCharactersExceed = FirstNameMaxLengthExceeded, HouseNumberAdditionCharactersExceed = HouseNumberAdditionMaxLengthExceeded, HouseNumberCharactersExceed = HouseNumberMaxLengthExceeded, InvoiceEmailCharactersExceed = InvoiceEmailMaxLengthExceeded, LastnameCharactersExceed = LastNameMaxLengthExceeded, StreetCharactersExceed = StreetMaxLengthExceeded, ZipCharactersExceed = ZipMaxLengthExceeded, CouldNotCreateAddress = 100,
        // What the ticketing service (034 TicketingService.CustomerAndAddresses.cs) compares a passed check with: no error.
        Unspecified = NoError,
        // Names the ticketing app (036) uses; aliases share the value of the member they name.
        Duplicate = AccountAddressAlreadyExistent
    }
}
