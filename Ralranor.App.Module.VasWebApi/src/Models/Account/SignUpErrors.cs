/*
 * Lists the numeric codes a sign-up can fail with, from missing data and password rules to account
 * state and identity-provider results. Values 0 to 43 are set explicitly. The names on the last
 * line take their numbers by position after 43, so their order is part of the numbering.
 */
namespace Ralranor.App.Module.VasWebApi.Models.Account
{
    /// <summary>
    /// Codes are matched by number. 26 is missing, and no new value may take it.
    /// </summary>
    public enum SignUpErrors
    {
        /// <summary>
        /// A response with no code reads as this 0 value, not as Ok, which has its own number (68)
        /// among the positionally numbered codes.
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
        NorraviaAuthTypeMissing = 13,
        NorraviaFacebookTokenMissing = 14,
        NorraviaFacebookAuthIdMissing = 15,
        NorraviaAppNameMissing = 16,
        NorraviaAppVersionMissing = 17,
        TokenMissing = 18,
        ActivationFailed = 19,
        ActivationTimeWindowExpired = 20,
        EmailMissing = 21,
        /// <summary>
        /// AccountUnconfirmed, AccountDeregistered and AccountInactive are 22 to 24 here but 5 to 7
        /// in LoginErrors, so convert between those enums by name.
        /// </summary>
        AccountUnconfirmed = 22,
        AccountDeregistered = 23,
        AccountInactive = 24,
        /// <summary>
        /// From here the numbering jumps from 25 to 27.
        /// </summary>
        AccountStateUnknown = 25,
        IncompleteAddress = 27,
        InvalidAddressType = 28,
        AddressNotFound = 29,
        PasswordMissing = 30,
        PasswordLengthNotValid = 31,
        /// <summary>
        /// Names here say Length where SignUpWithAddressErrors says Count, but the numbers 32 to 35
        /// are the same in both.
        /// </summary>
        PasswordUpperCharacterLengthNotValid = 32,
        PasswordNumericCharacterLengthNotValid = 33,
        PasswordSpecialCharacterLengthNotValid = 34,
        PasswordNotAllowedCharactersUsed = 35,
        AccountEmailAddressExists = 36,
        AccountSSOEmailAddressExists = 37,
        InvalidFirstName = 38,
        InvalidLastName = 39,
        RegistrationCodeUnknown = 40,
        ErrorSendingAboAccountActivationEmail = 41,
        CustomerAlreadyHasOnlineGroups = 42,
        TwoDifferentAccountsFoundByRegistrationCodeAndEmailAddress = 43,
        /// <summary>
        /// The values run on from 43 in order: AccountLocked is 44, Ok is 68 and
        /// UserIsNotOwnerOfRose is 80. Inserting or reordering any name on this line renumbers
        /// every name after it. AccountLocked (44) does not match LoginErrors.AccountLocked (8).
        /// CustomerNotEnabled (51) is its own code here, not an alias of AccountInactive as it is
        /// in LoginErrors.
        /// </summary>
        AccountLocked, CheckIfAccountCanBeCreatedDeniedExactPersonaFoundForEmailOrPersonalData, CheckIfAccountCanBeCreatedDeniedFuzzyMatchingAccount, CheckingIfAccountCanBeCreatedFailed, CreateFederatedIdentityProviderBasedAccountFailed, CustomerAlreadyExistsAsPseudonymous, CustomerDoesNotExist, CustomerNotEnabled, CustomerRuleIdDoesNotExist, DataProtectionRulesAcceptanceAreInconsistent, DataProtectionRulesNotAccepted, DunningLevelTooHigh, EmailOrPasswordMissing, Failed, GeneralTermsAndConditionsAcceptanceParametersAreInconsistent, GeneralTermsAndConditionsNotAccepted, IdentityProviderError, IdentityProviderResponseContainsError, IdentityProviderUserCreationFailed, InvalidDataBirthday, InvalidSignUpData, MarketingByMailAccepted, MissingParameter, MultipleSsoUsersFound, Ok, PasswordTooShortOrTooLong, RegistrationSessionExpired, RegistrationSessionInvalidNoPassword, SendActivationEMailFailed, SignUpHasAlreadyBeenDoneForThisEmailAddress, TheCustomerDoesNotHaveApposEnabled, TheGivenEmailAddressIsInvalid, TheGivenEmailAddressIsUnknownOrInvalid, TransactionOccurredWithErrors, USStateMissing, USZipCodeMissing, UserIsNotOwnerOfRose
    }
}
