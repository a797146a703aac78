/*
 * Lists the numeric codes an address-based sign-up can fail with. Values 0 to 35 are set
 * explicitly. The last line opens a block at 100 whose members take their numbers by position,
 * from AdditionFormatIsIncorrect at 100 to UsernameTaken at 130, so inserting or reordering a name
 * there shifts every later code.
 */
namespace Ralranor.App.Module.VasWebApi.Models.Account
{
    /// <summary>
    /// Shares numbers with SignUpErrors for matching names, but 14, 15, 26 and everything above 35
    /// are missing. Map between the two by value, never by position.
    /// </summary>
    public enum SignUpWithAddressErrors
    {
        /// <summary>
        /// Unknown is 0 and is also the default value. The member named Null in the block at 100 is
        /// 122, so an unset value never reads as Null.
        /// </summary>
        Unknown = 0,
        AccountActive = 1,
        PasswordTooWeak = 2,
        IncompleteData = 3,
        InvalidSalutation = 4,
        InvalidEmail = 5,
        InvalidCountryCode = 6,
        NotFound = 7,
        InvalidCultureName = 8,
        GeneralTermsAndConditionsAcceptanceMissing = 9,
        DataProtectionRulesAcceptanceMissing = 10,
        GeneralTermsAndConditionsAndDataProtectionRulesNotAccepted = 11,
        BirthDateIsMissing = 12,
        /// <summary>
        /// The numbering jumps from 13 to 16 here.
        /// </summary>
        NorraviaAuthTypeMissing = 13,
        NorraviaAppNameMissing = 16,
        NorraviaAppVersionMissing = 17,
        TokenMissing = 18,
        ActivationFailed = 19,
        ActivationTimeWindowExpired = 20,
        EmailMissing = 21,
        AccountUnconfirmed = 22,
        AccountDeregistered = 23,
        AccountInactive = 24,
        AccountStateUnknown = 25,
        IncompleteAddress = 27,
        InvalidAddressType = 28,
        AddressNotFound = 29,
        PasswordMissing = 30,
        PasswordLengthNotValid = 31,
        PasswordUpperCharactersCountNotValid = 32,
        PasswordNumericCharactersCountNotValid = 33,
        PasswordSpecialCharactersCountNotValid = 34,
        /// <summary>
        /// This is named PasswordCharactersNotAllowed here but PasswordNotAllowedCharactersUsed in
        /// SignUpErrors. Both are 35, so converting by value works, while converting by name needs
        /// this pair matched explicitly.
        /// </summary>
        PasswordCharactersNotAllowed = 35,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        AdditionFormatIsIncorrect = 100, AddressCompanyNameLengthExceedsTheLimit, AddressCountryIdOrNameNotFound, AddressDepartmentLengthExceedsTheLimit, AddressFirstNameFormatIsIncorrect, AddressFirstNameLengthExceedsTheLimit, AddressLastNameFormatIsIncorrect, AddressLastNameLengthExceedsTheLimit, AddressSalutationIsOutOfRange, AddressStreetNameLengthExceedsTheLimit, AddressTitleIsOutOfRange, AtLeastTermsAndConditionsMustBeConfirmed, BirthdayisInTheFutureOrHasAnInvalidFormat, DataProtectionRulesMustBeConfirmed, EmailNotConfirmed, EmailTaken, HeightIsOutOfRange, HouseNumberFormatIsIncorrect, HouseNumberSuffixFormatIsIncorrect, HouseNumberSuffixLengthExceedsTheLimit, MedicalInformationLengthExceedsTheLimit, NoAddressIsProvidedWithTheProvidedName, Null, PasswordInsecure, PhoneNumberFormatIsIncorrect, RecordAlreadyExists, ShoeLengthFormatIsIncorrect, StreetNameFormatIsIncorrect, UserGenderIsOutOfRange, UserSalutationIsOutOfRange, UsernameTaken
    }
}
