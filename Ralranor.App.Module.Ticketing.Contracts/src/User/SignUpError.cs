/*
 * Codes for why a sign-up failed. Explicit values run 0 to 4, then 23 to 63; the unnumbered names
 * after 63 continue from 64, and alias groups add codes from 1000 up, so one value can come back
 * under several names.
 */
namespace Ralranor.App.Module.Ticketing.Contracts.User
{
    public enum SignUpError
    {
        NoError = 0,
        MissingData = 1,
        InvalidData = 2,
        UserAlreadyCreated = 3,
        NoDoubleOptIn = 4,
        /// <summary>
        /// Values 5 to 22 are unused; Deregistered resumes at 23, and AccountDeregistered below
        /// aliases it.
        /// </summary>
        Deregistered = 23,
        Inactive = 24,
        Backend = 25,
        InvalidEmail = 26,
        /// <summary>
        /// Codes 27 to 32 each have an Error-suffixed alias below, for example FirstNameEmptyError
        /// equals 27 and LastNameTooLongError 32.
        /// </summary>
        MissingFirstName = 27,
        FirstNameTooShort = 28,
        FirstNameTooLong = 29,
        MissingLastName = 30,
        LastNameTooShort = 31,
        LastNameTooLong = 32,
        FirstNameAddressTooShort = 33,
        LastNameAddressTooShort = 34,
        InvalidFirstName = 35,
        InvalidLastName = 36,
        InvalidAddressFirstName = 37,
        InvalidAddressLastName = 38,
        InvalidStreetName = 39,
        InvalidCityName = 40,
        InvalidHouseNumber = 41,
        InvalidHouseNumberAddition = 42,
        InvalidZip = 43,
        PasswordTooWeak = 44,
        /// <summary>
        /// Codes 45 to 53 share names, not values, with CreateAddressError, where the same names
        /// run 23 to 31; casting between the enums changes the meaning.
        /// </summary>
        CompanyNameMaxLengthExceeded = 45,
        FirstNameMaxLengthExceeded = 46,
        LastNameMaxLengthExceeded = 47,
        InvoiceEmailMaxLengthExceeded = 48,
        StreetMaxLengthExceeded = 49,
        HouseNumberMaxLengthExceeded = 50,
        HouseNumberAdditionMaxLengthExceeded = 51,
        ZipMaxLengthExceeded = 52,
        CityMaxLengthExceeded = 53,
        PasswordMissing = 54,
        PasswordLengthNotValid = 55,
        PasswordUpperCharactersCountNotValid = 56,
        PasswordNumericCharactersCountNotValid = 57,
        PasswordSpecialCharactersCountNotValid = 58,
        PasswordCharactersNotAllowed = 59,
        RegistrationCodeUnknown = 60,
        SendingAboAccountActivationEmail = 61,
        CustomerAlreadyHasOnlineGroups = 62,
        TwoDifferentAccountsFoundByRegistrationCodeAndEmailAddress = 63,
        /// <summary>
        /// Implicit values 64 to 81 in order: AADunningLevelTooHigh 64, AlreadyExists 65, Failed
        /// 73, USZipCodeMissing 81; inserting a name here shifts every later one.
        /// </summary>
        AADunningLevelTooHigh, AlreadyExists, CheckIfAccountCanBeCreatedDeniedExactPersonaFoundForEmailOrPersonalData, CheckIfAccountCanBeCreatedDeniedFuzzyMatchingAccount, CheckingIfAccountCanBeCreatedFailed, CreateFederatedIdentityProviderBasedAccountFailed, CustomerIsNotEnabled, DataProtectionRulesNotAccepted, EmailAddressMustNotBeLocked, Failed, GeneralTermsAndConditionsNotAccepted, InvalidInput, InvalidSignUpData, MarketingByMailAccepted, RegistrationSessionExpired, SendActivationEMailFailed, USStateMissing, USZipCodeMissing,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        MissingInformation = MissingData, FirstNameEmptyError = MissingFirstName, FirstNameTooShortError = FirstNameTooShort, FirstNameTooLongError = FirstNameTooLong, LastNameEmptyError = MissingLastName, LastNameTooShortError = LastNameTooShort, LastNameTooLongError = LastNameTooLong, SignupPseudonymousRequestFailed = 1000,
        // Names the registration screen (007) reads; aliases share the value of the member they name.
        None = NoError, AccountAlreadyExists = AlreadyExists, AccountInactive = CustomerIsNotEnabled, AccountDeregistered = Deregistered, Unknown = Failed,
        /// <summary>
        /// Own codes from 1000 up: SignupPseudonymousRequestFailed 1000, this one 1001, then 1002
        /// to 1006 below.
        /// </summary>
        AccountDeregisteredAndRestoreExpired = 1001,
        // Names the brand's login strategy and registration screens (005) use; aliases share the value of the member they name.
        InvalidUserData = InvalidSignUpData, BackendUnknown = Backend, TemporaryUserLimitExceeded = 1002, InvalidReceivingBankDetails = 1003,
        /// <summary>
        /// GenericError and Unknown both equal Failed, 73; AccountExistsError equals AlreadyExists,
        /// 65; MailNotConfirmedError equals NoDoubleOptIn, 4.
        /// </summary>
        GenericError = Failed, LoginError = 1004, AccountExistsError = AlreadyExists, MailNotConfirmedError = NoDoubleOptIn,
        /// <summary>
        /// AccountInactiveError is Inactive, 24, while EmailNotActiveError and the AccountInactive
        /// alias above are CustomerIsNotEnabled, 70, so the two inactive names differ in value.
        /// </summary>
        AccountInactiveError = Inactive, EmailNotActiveError = CustomerIsNotEnabled, AccountLockedError = EmailAddressMustNotBeLocked,
        // Names the Dordalio registration screen (038) reads; aliases share the value of the member they name.
        InactiveRegistration = Inactive, AccountDeregistrationPending = 1005, RegistrationNotAllowed = 1006
    }
}
