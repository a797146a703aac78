/*
 * Turns account requests into web API calls and maps their replies to ticketing results. Login
 * sends the credentials and checks that the reply carries a token, a customer e-mail and a usable
 * expiration. If it does, Login builds a session with its user; any other reply goes through the
 * login error mapping. SignUp and UpgradeAccount share one validation step and one payload
 * builder. Their failures go through a shared sign-up error mapping that reads SSO codes first and
 * then sign-up or login codes. The explicit interface members forward to the public methods and
 * widen their error values to nullable ones.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.Account;
using Ralranor.App.Module.Ticketing.TicketingService.Utilities;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Account;
using Ralranor.App.Module.VasWebApi.WebApi;
using SignUpError = Ralranor.App.Module.Ticketing.Contracts.User.SignUpError;
using Address = Ralranor.App.Module.Ticketing.TicketingService.Models.Account.Address;
using Gender = Ralranor.App.Module.Ticketing.Contracts.Common.Gender;
using Credentials = Ralranor.App.Module.VasWebApi.Models.Account.Credentials;

using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Module.Ticketing.Strategy
{
    /// <summary>
    /// One instance serves both interfaces. ValidateSignupInformation, CreateSignUpUserData,
    /// HandleSignUpNonSuccess and the public methods are virtual, so a subclass can change
    /// validation, payload or sign-up error mapping while keeping the same request flow.
    /// </summary>
    public class CommonLoginStrategy : ILoginStrategy, ICommonLoginStrategy
    {
        /// <summary>
        /// Used for every request; HandleLoginSuccess also reads its Environment to set the
        /// session's background system type.
        /// </summary>
        protected readonly IVasWebApi WebApi;
        /// <summary>
        /// Supplies the server time and offset that decide in Login whether a returned token counts
        /// as usable.
        /// </summary>
        protected readonly ITimeService TimeService;
        protected readonly IKeyValueDatabase KeyValueDatabase;

        /// <summary>
        /// Stores the dependencies as given, without null checks; Login treats a null time service
        /// as a failed login rather than throwing.
        /// </summary>
        public CommonLoginStrategy(IVasWebApi webApi, ITimeService timeService, IKeyValueDatabase keyValueDatabase)
        {
            WebApi = webApi;
            TimeService = timeService;
            KeyValueDatabase = keyValueDatabase;
        }

        /// <summary>
        ///     Login the user with the provided credentials
        /// </summary>
        /// <param name="credentials">The user credentials</param>
        /// <param name="isAppClipUpgrade">define if this login request is triggered by the upgrade process of an appclip user</param>
        /// <returns>The session instance on success otherwise an error description</returns>
        public virtual async Task<(ISession session, LoginError loginError, CommonError commonError)> Login(ICredentials credentials, bool isAppClipUpgrade = false)
        {
            // Copies e-mail, password and token into the web API's own credential type; the
            // caller's original object, not this copy, is later stored in the session.
            var loginCredentials = new Credentials(credentials.Email, credentials.Password, credentials.Token);
            var loginResponse = await WebApi.Login(loginCredentials);

            // Success needs all of these: a successful call, content, a non-blank token, a
            // non-blank customer e-mail, a time service, and either an expiration later than the
            // current server time or a known server offset. For example, a token that expired one
            // minute ago fails while Offset is null, but the same token passes once Offset has a
            // value. A reply that fails any check goes to HandleLoginNonSuccess even when the call
            // itself succeeded. Without a timeout, exception or mapped error code, that reply ends
            // as UnknownError.
            if (loginResponse.Success && (loginResponse.Content != null) && !string.IsNullOrWhiteSpace(loginResponse.Content.Token) && !string.IsNullOrWhiteSpace(loginResponse.Content.Customer?.EMail) && (TimeService != null) && ((loginResponse.Content.ExpirationDate > TimeService.CurrentServerTime) || TimeService.Offset.HasValue))
                return HandleLoginSuccess(loginResponse.Content, credentials);
            else
                return HandleLoginNonSuccess(loginResponse);
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, the data passes with a registration code plus
        /// an e-mail, or with a first name plus a last name. For example, an e-mail and password
        /// alone fail, while first and last name alone pass. A null argument fails, since every
        /// check then sees null.
        /// </summary>
        protected virtual bool ValidateSignupInformation(ISignupInformation signupInformation) => (!string.IsNullOrWhiteSpace(signupInformation?.RegistrationCode) &&
                                                                                                    !string.IsNullOrWhiteSpace(signupInformation?.Email)) || !string.IsNullOrWhiteSpace(signupInformation?.FirstName) &&
                                                                                                                                                             !string.IsNullOrWhiteSpace(signupInformation?.LastName);

        /// <summary>
        /// Builds the request body: both terms acceptances are always sent as true, the culture is
        /// fixed, and salutation and gender come from the converter. Callers validate first; a null
        /// argument is not checked here.
        /// </summary>
        protected virtual SignUpUserData CreateSignUpUserData(ISignupInformation signupInformation)
        {
            var signupData = new SignUpUserData
            {
                Email = signupInformation.Email,
                Password = signupInformation.Password,
                BirthDate = signupInformation.BirthDate,
                PhoneNumber = signupInformation.PhoneNumber,
                Salutation = TicketingServiceModelsToWebApiModelsConverter.ConvertGenderToSalutation(signupInformation.Gender),
                GeneralTermsAndConditionsAcceptance = true,
                DataProtectionRulesAcceptance = true,
                FirstName = signupInformation.FirstName,
                LastName = signupInformation.LastName,
                Addition = signupInformation.Addition,
                CultureName = "de-DE",
                Gender = TicketingServiceModelsToWebApiModelsConverter.ConvertGender(signupInformation.Gender),
                MarketingByMailAcceptance = signupInformation.MarketingByMailAccepted,
                RegistrationCode = signupInformation.RegistrationCode
            };

            // Only the first delivery address is used, and only if it is the concrete Address
            // model. A null list, no delivery entry or another IAddress type leaves the address
            // fields unset and keeps the gender-based salutation.
            if (signupInformation.Addresses?.FirstOrDefault(ad => ad.AddressType == AddressType.Delivery) is Address address)
            {
                var salutation = address.Salutation;
                // The address salutation replaces the one derived from gender; a blank one becomes
                // "Sir".
                signupData.Salutation = string.IsNullOrWhiteSpace(salutation) ? "Sir" : salutation;
                signupData.Street = address.Street;
                signupData.HouseNumber = address.HouseNumber;
                signupData.Zip = address.Zip;
                signupData.City = address.City;
                signupData.CountryCode = address.CountryCode;
            }

            return signupData;
        }

        /// <summary>
        /// Invalid data is rejected before any request and reported as InvalidSignUpData with
        /// CommonError.NoError and an empty description. skipDoubleOptIn goes to the web API
        /// unchanged.
        /// </summary>
        public virtual async Task<(CommonError commonError, SignUpError signUpError, string description)> SignUp(ISignupInformation signupInformation, bool skipDoubleOptIn)
        {
            if (!ValidateSignupInformation(signupInformation))
                return (CommonError.NoError, SignUpError.InvalidSignUpData, string.Empty);
            SignUpUserData signupData = CreateSignUpUserData(signupInformation);

            var signupResponse = await WebApi.SignUp(signupData, skipDoubleOptIn);

            // Success carries an empty description; every failure is mapped by the virtual
            // HandleSignUpNonSuccess.
            return signupResponse.Success ? (CommonError.NoError, SignUpError.NoError, string.Empty) : HandleSignUpNonSuccess(signupResponse);
        }

        /// <summary>
        /// Upgrades a guest account with the same checks and error mapping as SignUp.
        /// </summary>
        public virtual async Task<(CommonError commonError, SignUpError signUpError, string description)> UpgradeAccount(ISignupInformation signupInformation)
        {
            if (!ValidateSignupInformation(signupInformation))
                return (CommonError.NoError, SignUpError.InvalidSignUpData, string.Empty);

            // Sends the same payload that CreateSignUpUserData builds for SignUp, but to the
            // upgrade call, which takes no double opt-in flag.
            var upgradeResponse = await WebApi.UpgradeAccount(CreateSignUpUserData(signupInformation));

            return upgradeResponse.Success ? (CommonError.NoError, SignUpError.NoError, string.Empty) : HandleSignUpNonSuccess(upgradeResponse);
        }

        /// <summary>
        /// The interface versions await the public methods and convert their tuples into ones with
        /// nullable error values, so the values stay the same. Because the public methods are
        /// virtual, overrides also apply to calls made through the interface.
        /// </summary>
        async Task<(ISession, LoginError?, CommonError?)> ILoginStrategy.Login(ICredentials credentials, bool isAppClipUpgrade) => await Login(credentials, isAppClipUpgrade);

        async Task<(CommonError?, SignUpError?, string)> ILoginStrategy.SignUp(ISignupInformation signupInformation, bool skipDoubleOptIn) => await SignUp(signupInformation, skipDoubleOptIn);

        async Task<(CommonError?, SignUpError?, string)> ILoginStrategy.UpgradeAccount(ISignupInformation signupInformation) => await UpgradeAccount(signupInformation);

        #region Error helpers

        /// <summary>
        /// Maps the web API login data into the session model. The address list stays null, not
        /// empty, when the reply has none, and every customer field is null when the customer is
        /// missing.
        /// </summary>
        protected (ISession session, LoginError loginError, CommonError commonError) HandleLoginSuccess(LoginData loginData, ICredentials credentials)
        {
            ReadOnlyCollection<IAddress> addresses = null;
            if (loginData.Addresses != null)
            {
                var adressList = loginData.Addresses.Select(wad => (IAddress) WebApiModelsToTicketingServiceModelsConverter.ConvertAddress(wad)).ToList();
                addresses = new ReadOnlyCollection<IAddress>(adressList);
            }

            Customer customer = loginData.Customer;

            // Gender comes from the converter first. When it returns null, the salutation decides:
            // blank gives NotDefined, exactly "Sir" under ordinal, case-sensitive comparison gives
            // Male, and any other text, such as "sir" or "Madam", gives Female.
            var user = new User
            {
                PhoneNumber = customer?.Telephone,
                BirthDate = customer?.BirthDate,
                FirstName = customer?.Firstname,
                LastName = customer?.Lastname,
                CustomerNumber = customer?.CustomerNumber,
                Addition = customer?.Addition,
                Addresses = addresses,
                DataProtectionRulesAcceptanceDate = customer?.DataProtectionRulesAcceptanceDate,
                DataProtectionRulesAccepted = customer?.DataProtectionRulesAccepted,
                GeneralTermsAndConditionsAcceptanceDate = customer?.GeneralTermsAndConditionsAcceptanceDate,
                GeneralTermsAndConditionsAccepted = customer?.GeneralTermsAndConditionsAccepted,
                MarketingByMailAcceptanceDate = customer?.MarketingByMailAcceptanceDate,
                MarketingByMailAccepted = customer?.MarketingByMailAccepted,
                Gender = WebApiModelsToTicketingServiceModelsConverter.ConvertGender(customer?.Gender) ??
                         (string.IsNullOrWhiteSpace(customer?.Salutation) ? Gender.NotDefined :
                          customer.Salutation.Equals("Sir", StringComparison.Ordinal) ? Gender.Male :
                          Gender.Female)
            };
            // The session keeps the caller's credentials object, the token and its expiration, and
            // takes the background system type from the web API's current target system.
            var result = new Session
            {
                Credentials = credentials,
                User = user,
                Token = loginData.Token,
                TokenExpirationDate = loginData.ExpirationDate,
                IsPseudonymous = loginData.IsPseudonymous,
                BackgroundSystemType = WebApi.Environment.TargetSystem.ConvertTargetSystem()
            };

            // A successful login always pairs with NoError in both error slots.
            return (result, LoginError.NoError, CommonError.NoError);
        }

        /// <summary>
        /// Transport failures are checked first: a timeout or an exception of exactly
        /// HttpRequestException gives ConnectionError. Subclasses of that exception fall through to
        /// the code checks.
        /// </summary>
        protected (ISession session, LoginError loginError, CommonError commonError) HandleLoginNonSuccess(WebApiResponse<LoginData, VasWebApiError> loginResponse)
        {
            if (loginResponse.IsTimeoutError() || (loginResponse.Exception?.GetType() == typeof(HttpRequestException)))
                return (null, LoginError.UnknownError, CommonError.ConnectionError);
            // The code is cast to int before the SsoErrorCodes check.
            if (loginResponse.Error?.Code is int code)
            {
                // A code defined in SsoErrorCodes is handled only here; the LoginErrors branch is
                // skipped even if that enum also defines the code. SSO codes without a case leave
                // the switch and end as UnknownError.
                if (Enum.IsDefined(typeof(SsoErrorCodes), code))
                {
                    switch ((SsoErrorCodes) loginResponse.Error.Code)
                    {
                        // Both two-factor prompts, like invalid input, are reported as invalid
                        // credentials with no session.
                        case SsoErrorCodes.Set2FaMethod:
                            return (null, LoginError.InvalidCredentials, CommonError.NoError);

                        case SsoErrorCodes.Enter2FaCode:
                            return (null, LoginError.InvalidCredentials, CommonError.NoError);

                        case SsoErrorCodes.InvalidInput:
                            return (null, LoginError.InvalidCredentials, CommonError.NoError);

                        // Federated identity errors give UnknownError without flagging a
                        // connection problem.
                        case SsoErrorCodes.FedAuthKeyCloak_NoProvider:
                        case SsoErrorCodes.FedAuthKeyCloak_GeneralError:
                            return (null, LoginError.UnknownError, CommonError.NoError);
                    }
                }
                else if (Enum.IsDefined(typeof(LoginErrors), loginResponse.Error.Code))
                {
                    switch ((LoginErrors) loginResponse.Error.Code)
                    {
                        // A NoError code on a failed reply is reported as an unknown failure.
                        case LoginErrors.NoError:
                            return (null, LoginError.UnknownError, CommonError.NoError);

                        // These codes, including an expired refresh token, all appear as invalid
                        // credentials; only TokenExpired keeps its own value.
                        case LoginErrors.MissingParameter:
                        case LoginErrors.ExceptionOccurred:
                        case LoginErrors.RefreshTokenExpired:
                        case LoginErrors.EntityValidation:
                            return (null, LoginError.InvalidCredentials, CommonError.NoError);

                        case LoginErrors.TokenExpired:
                            return (null, LoginError.TokenExpired, CommonError.NoError);

                        case LoginErrors.LoginFailed:
                            return (null, LoginError.LoginFailed, CommonError.NoError);

                        case LoginErrors.AccountLocked:
                            return (null, LoginError.AccountLocked, CommonError.NoError);

                        case LoginErrors.CustomerNotEnabled:
                            return (null, LoginError.CustomerNotEnabled, CommonError.NoError);
                    }
                }
            }
            // Reached when there is no error body, the code is null or undefined, or a defined
            // code has no case.
            return (null, LoginError.UnknownError, CommonError.NoError);
        }

        /// <summary>
        ///     This virtual method can be overridden by derived classes to convert the webapi sign up response to an appropriate
        ///     result.
        /// </summary>
        /// <param name="signUpResponse">The signup response of the webapi signup request</param>
        protected virtual (CommonError commonError, SignUpError signUpError, string description) HandleSignUpNonSuccess(WebApiResponse<NoContent, VasWebApiError> signUpResponse)
        {
            if (signUpResponse.IsTimeoutError())
            {
                // A timeout is reported as a connection problem with SignUpError.NoError, so
                // callers must check commonError before signUpError. A timed-out call carries no
                // server error, so the description is then null.
                return (CommonError.ConnectionError, SignUpError.NoError, signUpResponse.Error?.Message);
            }

            // A plain HttpRequestException is compared by exact type, so derived exception types
            // do not match. Like login, it is reported as ConnectionError.
            if (signUpResponse.Exception?.GetType() == typeof(HttpRequestException))
            {
                return (CommonError.ConnectionError, SignUpError.NoError, signUpResponse.Error?.Message);
            }

            // The code may be null; it is cast to int only for the SSO lookup.
            var errorCode = signUpResponse.Error?.Code;

            if (errorCode != null)
            {
                // SSO codes are checked first and always return here, so a code that SignUpErrors
                // or LoginErrors also define is never passed on.
                if (Enum.IsDefined(typeof(SsoErrorCodes), (int) errorCode))
                {
                    switch ((SsoErrorCodes) errorCode)
                    {
                        case SsoErrorCodes.FedAuthKeyCloak_LockedUser:
                            return (CommonError.NoError, SignUpError.EmailAddressMustNotBeLocked, signUpResponse.Error.Message);
                        case SsoErrorCodes.FedAuthKeyCloak_DuplicateEmail:
                            return (CommonError.NoError, SignUpError.AlreadyExists, signUpResponse.Error.Message);
                        case SsoErrorCodes.FedAuthKeyCloak_UserCreationFailed:
                        // Any SSO code other than a locked user or duplicate e-mail is reported as
                        // Failed.
                        default:
                            return (CommonError.NoError, SignUpError.Failed, signUpResponse.Error.Message);
                    }
                }

                // Membership in either enum only decides whether GetRightError is called; the
                // error's CodeType decides which enum the code is read as. For example, a code
                // defined in SignUpErrors but tagged as a login error is switched on as a
                // LoginErrors value.
                if (Enum.IsDefined(typeof(SignUpErrors), errorCode) || Enum.IsDefined(typeof(LoginErrors), errorCode))
                {
                    return GetRightError(signUpResponse.Error);
                }
            }

            // Reached for a missing error code or one no enum defines. Without an error body the
            // description is null.
            return (CommonError.NoError, SignUpError.Failed, signUpResponse.Error?.Message);
        }

        /// <summary>
        /// Reads the code through the enum named by CodeType and maps it to a sign-up result,
        /// always passing the server message on as the description.
        /// </summary>
        private (CommonError, SignUpError, string) GetRightError(VasWebApiError error)
        {
            if (error.CodeType == VasWebApiErrorCodeType.Signup)
            {
                // Codes with a shared meaning collapse into one result: for example,
                // TheGivenEmailAddressIsInvalid and MultipleSsoUsersFound both become
                // InvalidInput. A code with no case becomes Failed.
                switch ((SignUpErrors) error.Code)
                {
                    case SignUpErrors.Ok:
                    case SignUpErrors.TransactionOccurredWithErrors:
                    case SignUpErrors.Failed:
                        return (CommonError.NoError, SignUpError.Failed, error.Message);
                    case SignUpErrors.SignUpHasAlreadyBeenDoneForThisEmailAddress:
                        return (CommonError.NoError, SignUpError.AlreadyExists, error.Message);
                    case SignUpErrors.RegistrationSessionExpired:
                        return (CommonError.NoError, SignUpError.RegistrationSessionExpired, error.Message);
                    case SignUpErrors.TheGivenEmailAddressIsInvalid:
                    case SignUpErrors.TheGivenEmailAddressIsUnknownOrInvalid:
                    case SignUpErrors.TheCustomerDoesNotHaveApposEnabled:
                    case SignUpErrors.IdentityProviderError:
                    case SignUpErrors.MultipleSsoUsersFound:
                    case SignUpErrors.IdentityProviderUserCreationFailed:
                    case SignUpErrors.CustomerAlreadyExistsAsPseudonymous:
                        return (CommonError.NoError, SignUpError.InvalidInput, error.Message);
                    case SignUpErrors.MissingParameter:
                    case SignUpErrors.GeneralTermsAndConditionsAcceptanceParametersAreInconsistent:
                    case SignUpErrors.UserIsNotOwnerOfRose:
                    case SignUpErrors.InvalidSignUpData:
                    case SignUpErrors.RegistrationSessionInvalidNoPassword:
                    case SignUpErrors.CustomerRuleIdDoesNotExist:
                    case SignUpErrors.CustomerDoesNotExist:
                    case SignUpErrors.IdentityProviderResponseContainsError:
                    case SignUpErrors.PasswordTooShortOrTooLong:
                    case SignUpErrors.InvalidDataBirthday:
                    case SignUpErrors.EmailOrPasswordMissing:
                        return (CommonError.NoError, SignUpError.InvalidSignUpData, error.Message);
                    case SignUpErrors.DunningLevelTooHigh:
                        return (CommonError.NoError, SignUpError.AADunningLevelTooHigh, error.Message);
                    // Locked accounts become EmailAddressMustNotBeLocked here, in the login branch
                    // below and in the SSO mapping alike.
                    case SignUpErrors.AccountLocked:
                        return (CommonError.NoError, SignUpError.EmailAddressMustNotBeLocked, error.Message);
                    case SignUpErrors.CustomerNotEnabled:
                        return (CommonError.NoError, SignUpError.CustomerIsNotEnabled, error.Message);
                    case SignUpErrors.DataProtectionRulesAcceptanceAreInconsistent:
                    case SignUpErrors.DataProtectionRulesNotAccepted:
                    case SignUpErrors.DataProtectionRulesAcceptanceMissing:
                        return (CommonError.NoError, SignUpError.DataProtectionRulesNotAccepted, error.Message);
                    case SignUpErrors.GeneralTermsAndConditionsNotAccepted:
                        return (CommonError.NoError, SignUpError.GeneralTermsAndConditionsNotAccepted, error.Message);
                    case SignUpErrors.MarketingByMailAccepted:
                        return (CommonError.NoError, SignUpError.MarketingByMailAccepted, error.Message);
                    case SignUpErrors.CheckingIfAccountCanBeCreatedFailed:
                        return (CommonError.NoError, SignUpError.CheckingIfAccountCanBeCreatedFailed, error.Message);
                    case SignUpErrors.CheckIfAccountCanBeCreatedDeniedExactPersonaFoundForEmailOrPersonalData:
                        return (CommonError.NoError, SignUpError.CheckIfAccountCanBeCreatedDeniedExactPersonaFoundForEmailOrPersonalData, error.Message);
                    case SignUpErrors.CheckIfAccountCanBeCreatedDeniedFuzzyMatchingAccount:
                        return (CommonError.NoError, SignUpError.CheckIfAccountCanBeCreatedDeniedFuzzyMatchingAccount, error.Message);
                    case SignUpErrors.CreateFederatedIdentityProviderBasedAccountFailed:
                        return (CommonError.NoError, SignUpError.CreateFederatedIdentityProviderBasedAccountFailed, error.Message);
                    case SignUpErrors.SendActivationEMailFailed:
                        return (CommonError.NoError, SignUpError.SendActivationEMailFailed, error.Message);
                    case SignUpErrors.USZipCodeMissing:
                        return (CommonError.NoError, SignUpError.USZipCodeMissing, error.Message);
                    case SignUpErrors.USStateMissing:
                        return (CommonError.NoError, SignUpError.USStateMissing, error.Message);
                    default:
                        return (CommonError.NoError, SignUpError.Failed, error.Message);
                }
            }

            if (error.CodeType == VasWebApiErrorCodeType.Login)
            {
                // Login codes met during sign-up map to sign-up results; LoginFailed and any code
                // without a case become Failed.
                switch ((LoginErrors) error.Code)
                {
                    case LoginErrors.NoError:
                    case LoginErrors.CustomerNotEnabled:
                        return (CommonError.NoError, SignUpError.CustomerIsNotEnabled, error.Message);
                    case LoginErrors.AccountLocked:
                        return (CommonError.NoError, SignUpError.EmailAddressMustNotBeLocked, error.Message);
                    case LoginErrors.LoginFailed:
                        return (CommonError.NoError, SignUpError.Failed, error.Message);
                    default:
                        return (CommonError.NoError, SignUpError.Failed, error.Message);
                }
            }

            // Any other CodeType is the one case reported as CommonError.UnknownError with
            // SignUpError.NoError, so callers must read commonError before signUpError.
            return (CommonError.UnknownError, SignUpError.NoError, error.Message);
        }
        #endregion
    }
}
