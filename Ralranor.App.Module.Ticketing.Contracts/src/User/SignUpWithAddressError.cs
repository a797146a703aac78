namespace Ralranor.App.Module.Ticketing.Contracts.User
{
	/// <summary>
	/// Result codes for signing up a customer with a postal address; NoError (0) is the only
	/// success value and the default of an unset field. The numbers are explicit and not
	/// contiguous: 5 to 22 are unused, and 23 onward follow in sequence. A value serialized as a
	/// number (the default in Newtonsoft.Json unless a string enum converter is applied) only keeps
	/// its meaning if every existing number stays fixed, so new codes should take fresh numbers
	/// rather than renumber or reuse old ones. A number from 5 to 22, or above 64, still casts to
	/// this enum without error and falls under no named member, so callers that switch on it need a
	/// default branch. The name checks come in several families (missing, too short, too long, max
	/// length exceeded, invalid) for the account name and again for the name on the address, so a
	/// handler that matches one family does not cover the others.
	/// </summary>
	public enum SignUpWithAddressError
	{
		/// <summary>No error</summary>
		NoError = 0,

		/// <summary>The data used to sign up is not complete</summary>
		MissingData = 1,

		/// <summary>The given data is not valid</summary>
		InvalidData = 2,

		/// <summary>The user is already created</summary>
		UserAlreadyCreated = 3,

		/// <summary>The user has not activated the account</summary>
		NoDoubleOptIn = 4,

		/// <summary>The account has been deregistered</summary>
		Deregistered = 23,

		/// <summary>The account is not active</summary>
		Inactive = 24,

		/// <summary>A server error occured</summary>
		Backend = 25,

		/// <summary>The email address is invalid</summary>
		InvalidEmail = 26,

		/// <summary>The first name is missing</summary>
		MissingFirstName = 27,

		/// <summary>The firstname is too short</summary>
		FirstNameTooShort = 28,

		/// <summary>The first name is too long</summary>
		FirstNameTooLong = 29,

		/// <summary>The last name is missing</summary>
		MissingLastName = 30,

		/// <summary>The last name is too short</summary>
		LastNameTooShort = 31,

		/// <summary>The last name is too long</summary>
		LastNameTooLong = 32,

		/// <summary>The address is incomplete</summary>
		IncompleteAddress = 33,

		/// <summary>THe address type is invalid</summary>
		InvalidAddressType = 34,

		/// <summary>The address was not found</summary>
		AddressNotFound = 35,

		/// <summary>An unknown error occured</summary>
		Unknown = 36,

		/// <summary>The lengthof the first name on the address is too short</summary>
		FirstNameAddressTooShort = 37,

		/// <summary>The lengthof the last name on the address is too short</summary>
		LastNameAddressTooShort = 38,

		/// <summary>The given first name is not valid</summary>
		InvalidFirstName = 39,

		/// <summary>THe given last name is not valid</summary>
		InvalidLastName = 40,

		/// <summary>The first name on the address is not valid</summary>
		InvalidAddressFirstName = 41,

		/// <summary>The last name on the address is not valid</summary>
		InvalidAddressLastName = 42,

		/// <summary>The streetname is not valid</summary>
		InvalidStreetName = 43,

		/// <summary>The cityname is not valid</summary>
		InvalidCityName = 44,

		/// <summary>The housenumber is not valid</summary>
		InvalidHouseNumber = 45,

		/// <summary>The housenumber addition is not valid</summary>
		InvalidHouseNumberAddition = 46,

		/// <summary>The zipcode is not valid</summary>
		InvalidZip = 47,

		/// <summary>The password is not valid</summary>
		PasswordTooWeak = 48,

		/// <summary>The companyname exceeds the max length</summary>
		CompanyNameMaxLengthExceeded = 49,

		/// <summary>The firstname exceeds the max length</summary>
		FirstNameMaxLengthExceeded = 50,

		/// <summary>The lastname exceeds the max length</summary>
		LastNameMaxLengthExceeded = 51,

		/// <summary>The invoice email exceeds the max length</summary>
		InvoiceEmailMaxLengthExceeded = 52,

		/// <summary>The street name exceeds the max length</summary>
		StreetMaxLengthExceeded = 53,

		/// <summary>The housenumber exceeds the max length</summary>
		HouseNumberMaxLengthExceeded = 54,

		/// <summary>The housenumber addition exceeds the max length</summary>
		HouseNumberAdditionMaxLengthExceeded = 55,

		/// <summary>The zipcode exceeds the max length</summary>
		ZipMaxLengthExceeded = 56,

		/// <summary>The cityname exceeds the max length</summary>
		CityMaxLengthExceeded = 57,

		/// <summary>TheGiven password is missing</summary>
		PasswordMissing = 58,

		/// <summary>The length of the given password is incorrect</summary>
		PasswordLengthNotValid = 59,

		/// <summary>The amount of characters/letters is not valid</summary>
		PasswordUpperCharactersCountNotValid = 60,

		/// <summary>The amount of numeric charactars is invalid</summary>
		PasswordNumericCharactersCountNotValid = 61,

		/// <summary>The amount of special characters is invalid</summary>
		PasswordSpecialCharactersCountNotValid = 62,

		/// <summary>The given password contains invalid characters</summary>
		PasswordCharactersNotAllowed = 63,

		/// <summary>The given salutation is not valid</summary>
		InvalidSalutation = 64,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        None = NoError, Null = NoError, EmailTaken = 100, InternalErrorInvoiceCityTooLong, InternalErrorInvoiceCompanyNameTooLong, InternalErrorInvoiceEmailTooLong, InternalErrorInvoiceFirstNameTooLong, InternalErrorInvoiceHousenumberAdditionTooLong, InternalErrorInvoiceHousenumberTooLong, InternalErrorInvoiceLastNameTooLong, InternalErrorInvoiceStreetTooLong, InternalErrorInvoiceZipTooLong, Invalid_Address, Invalid_CountryCode, Invalid_Height, Invalid_LongCompanyName, Invalid_LongDepartment, Invalid_LongFirstName, Invalid_LongHouseNumberSuffix, Invalid_LongLastName, Invalid_LongStreetname, Invalid_MedicalInformation, Invalid_ShoeLength, Invalid_UserData, NoAddressIsProvidedWithTheProvidedName, NotAcceptableDataHasBeenGiven, PasswordInsecure, Unexpected_Business_Error_ContactSupport, Unknown_Error, UserNotConfirmed, UsernameTaken
    }
}
