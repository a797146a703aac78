/*
 * Adds the user-account half of the partial TicketingService: sign-up with addresses, editing one
 * stored address, and refreshing user data. The two web calls share one sequence: connectivity
 * check, local validation, conversion of contract models to web API models, the VasWebApi call,
 * and then either a success result or HandleError with a lambda that maps the web API error code
 * to this module's error enum. Every outcome is wrapped in a TicketingServiceResult as a success,
 * a common error or a specific error, so callers never see web API types. UpdateUserData only
 * reduces the internal update's result to success or a bare common error.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Models.Account;
using Ralranor.App.Module.VasWebApi.WebApi;
using IAuthentication = Ralranor.App.Module.Ticketing.Contracts.Common.IAuthentication;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Module.Ticketing.TicketingService
{
    public partial class TicketingService
    {
        /// <summary>
        /// Returns EmptyContent on success, so the caller learns only that the account was created,
        /// not the address the web API sent back.
        /// </summary>
        public virtual async Task<IResult<EmptyContent, SignUpWithAddressError>> SignUpWithAddress(
    ISignupInformation signupInformation, IEnumerable<IAddress> addresses)
        {
            // The connectivity check runs before any validation, so an offline device reports
            // NoConnection even when the input is also invalid.
            var connectivityCheckResult = await _connectivityChecker.CheckConnectionAsync().ConfigureAwait(false);

            if (connectivityCheckResult == ConnectivityError.NoConnection)
            {
                return
                    Common.TicketingServiceResult<EmptyContent, SignUpWithAddressError>.CreateCommonError(CommonError.NoConnection);
            }
            // Blank first or last name is rejected before the addresses are looked at;
            // signupInformation is dereferenced here, so it must not be null.
            if (string.IsNullOrWhiteSpace(signupInformation.FirstName) || string.IsNullOrWhiteSpace(signupInformation.LastName))
            {
                return Common.TicketingServiceResult<EmptyContent, SignUpWithAddressError>.CreateSpecificError(
                            SignUpWithAddressError.Invalid_UserData);
            }
            // When addresses is null this list stays empty and the sign-up is still sent, only
            // without addresses.
            var vasAddresses = new List<VasWebApi.Models.Account.Address>();
            if (addresses != null)
            {
                foreach (var address in addresses)
                {
                    // Only Item1 of the returned tuple is used here, as the pass or fail flag for
                    // required fields and country.
                    var resultOfAddress = CompleteAddressProvided(address);

                    // if all required fields given and complete country
                    if (!resultOfAddress.Item1)
                    {
                        // Validation stops at the first incomplete address; the caller gets
                        // Invalid_Address without being told which entry failed.
                        return
                            Common.TicketingServiceResult<EmptyContent, SignUpWithAddressError>.CreateSpecificError(SignUpWithAddressError.Invalid_Address);
                    }

                    // else map contracts address to vas address
                    vasAddresses.Add(Utilities.TicketingServiceModelsToWebApiModelsConverter.ConvertAddress(address));
                }
            }

            // The length check runs only after every address has passed the completeness check and
            // been converted; the converted list is not used by it.
            if (addresses != null)
            {
                IResult<EmptyContent, SignUpWithAddressError> checkCharLimitResult = CheckSignupWithAddressCharacterLimit(addresses);
                // SignUpWithAddressError.Null acts as the "no error" value, so any other specific
                // error from the length check is returned as it is.
                if (checkCharLimitResult.SpecificError != SignUpWithAddressError.Null)
                {
                    return checkCharLimitResult;
                }
            }

            // These two reads use null-conditional access, while the name check above already
            // dereferences signupInformation directly.
            var firstName = signupInformation?.FirstName;
            var lastName = signupInformation?.LastName;

            // user part
            var user = new SignUpUserData()
            {
                Email = signupInformation.Email,
                Password = signupInformation.Password,
                BirthDate = signupInformation.BirthDate,
                PhoneNumber = signupInformation.PhoneNumber,
                Addition = signupInformation.Addition,
                Salutation = Utilities.TicketingServiceModelsToWebApiModelsConverter.ConvertGenderToSalutation(signupInformation.Gender),
                // user has to accept this
                GeneralTermsAndConditionsAcceptance = true,
                DataProtectionRulesAcceptance = true,
                FirstName = firstName,
                LastName = lastName,
                CultureName = "de-DE",
                Gender = Utilities.TicketingServiceModelsToWebApiModelsConverter.ConvertGender(signupInformation.Gender)
            };


            // The user data and the converted addresses are sent together in one model, so the
            // account and its addresses go out in a single call.
            var signUpWithAddressModel = new SignUpWithAddressModel(user, vasAddresses);
            // The response is typed with the web API Address as content, which the success check
            // below requires to be non-null.
            WebApiResponse<Address, VasWebApiError> signUpWithAddressResult = await VasWebApi.SignUpWithAddress(signUpWithAddressModel).ConfigureAwait(false);

            // A response flagged Success but carrying no content is not treated as success and
            // falls through to error handling.
            if (signUpWithAddressResult.Success && signUpWithAddressResult.Content != null)
            {
                return Common.TicketingServiceResult<EmptyContent, SignUpWithAddressError>.CreateSuccess(new EmptyContent());
            }

            // HandleError receives the raw response and this lambda, which translates the web API
            // error code into a SignUpWithAddressError.
            return HandleError<EmptyContent, SignUpWithAddressError, Address>(signUpWithAddressResult, () =>
            {
                // connection error is handled for every method already
                if (signUpWithAddressResult.Error != null)
                {
                    // The numeric error code is cast straight to SignUpWithAddressErrors; a code
                    // with no matching case ends in the default branch.
                    switch ((SignUpWithAddressErrors)signUpWithAddressResult.Error.Code)
                    {
                        // An unknown country from the server is reported as an invalid country
                        // code rather than as a generic address error.
                        case SignUpWithAddressErrors.AddressCountryIdOrNameNotFound:
                            return Common.TicketingServiceResult<EmptyContent, SignUpWithAddressError>.CreateSpecificError(SignUpWithAddressError.Invalid_CountryCode);
                        case SignUpWithAddressErrors.RecordAlreadyExists:
                            return Common.TicketingServiceResult<EmptyContent, SignUpWithAddressError>.CreateSpecificError(SignUpWithAddressError.NotAcceptableDataHasBeenGiven);
                        case SignUpWithAddressErrors.NoAddressIsProvidedWithTheProvidedName:
                            return Common.TicketingServiceResult<EmptyContent, SignUpWithAddressError>.CreateSpecificError(SignUpWithAddressError.NoAddressIsProvidedWithTheProvidedName);
                        // The server's own Null code maps to Unknown_Error, not to the success
                        // sentinel of the local enum.
                        case SignUpWithAddressErrors.Null:
                            return Common.TicketingServiceResult<EmptyContent, SignUpWithAddressError>.CreateSpecificError(SignUpWithAddressError.Unknown_Error);
                        // Both acceptance flags are always sent as true above, so these codes are
                        // reported as an unexpected business error that needs support.
                        case SignUpWithAddressErrors.AtLeastTermsAndConditionsMustBeConfirmed:
                        case SignUpWithAddressErrors.DataProtectionRulesMustBeConfirmed:
                            return Common.TicketingServiceResult<EmptyContent, SignUpWithAddressError>.CreateSpecificError(SignUpWithAddressError.Unexpected_Business_Error_ContactSupport);
                        case SignUpWithAddressErrors.EmailNotConfirmed:
                            return Common.TicketingServiceResult<EmptyContent, SignUpWithAddressError>.CreateSpecificError(SignUpWithAddressError.UserNotConfirmed);
                        case SignUpWithAddressErrors.PasswordInsecure:
                            return Common.TicketingServiceResult<EmptyContent, SignUpWithAddressError>.CreateSpecificError(SignUpWithAddressError.PasswordInsecure);
                        case SignUpWithAddressErrors.EmailTaken:
                            // The message text decides the case: for example, an EmailTaken error
                            // whose message contains "unconfirmed" yields UserNotConfirmed, any
                            // other message yields EmailTaken. The match is case-sensitive.
                            if (signUpWithAddressResult.Error.Message.Contains("unconfirmed"))
                            {
                                return Common.TicketingServiceResult<EmptyContent, SignUpWithAddressError>.CreateSpecificError(SignUpWithAddressError.UserNotConfirmed);
                            }
                            return Common.TicketingServiceResult<EmptyContent, SignUpWithAddressError>.CreateSpecificError(SignUpWithAddressError.EmailTaken);
                        case SignUpWithAddressErrors.UsernameTaken:
                            if (signUpWithAddressResult.Error.Message.Contains("unconfirmed"))
                            {
                                return Common.TicketingServiceResult<EmptyContent, SignUpWithAddressError>.CreateSpecificError(SignUpWithAddressError.UserNotConfirmed);
                            }
                            return Common.TicketingServiceResult<EmptyContent, SignUpWithAddressError>.CreateSpecificError(SignUpWithAddressError.UsernameTaken);
                        // All three street and house number format errors collapse into the same
                        // Invalid_Address the local completeness check produces.
                        case SignUpWithAddressErrors.StreetNameFormatIsIncorrect:
                        case SignUpWithAddressErrors.HouseNumberFormatIsIncorrect:
                        case SignUpWithAddressErrors.HouseNumberSuffixFormatIsIncorrect:
                            return Common.TicketingServiceResult<EmptyContent, SignUpWithAddressError>.CreateSpecificError(SignUpWithAddressError.Invalid_Address);
                        // Name, salutation, title, gender, addition, birthday and phone format
                        // errors all collapse into Invalid_UserData, so the caller cannot tell
                        // which field failed.
                        case SignUpWithAddressErrors.AddressFirstNameFormatIsIncorrect:
                        case SignUpWithAddressErrors.AddressLastNameFormatIsIncorrect:
                        case SignUpWithAddressErrors.AddressSalutationIsOutOfRange:
                        case SignUpWithAddressErrors.AddressTitleIsOutOfRange:
                        case SignUpWithAddressErrors.UserGenderIsOutOfRange:
                        case SignUpWithAddressErrors.UserSalutationIsOutOfRange:
                        case SignUpWithAddressErrors.AdditionFormatIsIncorrect:
                        case SignUpWithAddressErrors.BirthdayisInTheFutureOrHasAnInvalidFormat:
                        case SignUpWithAddressErrors.PhoneNumberFormatIsIncorrect:
                            return Common.TicketingServiceResult<EmptyContent, SignUpWithAddressError>.CreateSpecificError(SignUpWithAddressError.Invalid_UserData);
                        case SignUpWithAddressErrors.MedicalInformationLengthExceedsTheLimit:
                            return Common.TicketingServiceResult<EmptyContent, SignUpWithAddressError>.CreateSpecificError(SignUpWithAddressError.Invalid_MedicalInformation);
                        case SignUpWithAddressErrors.ShoeLengthFormatIsIncorrect:
                            return Common.TicketingServiceResult<EmptyContent, SignUpWithAddressError>.CreateSpecificError(SignUpWithAddressError.Invalid_ShoeLength);
                        case SignUpWithAddressErrors.HeightIsOutOfRange:
                            return Common.TicketingServiceResult<EmptyContent, SignUpWithAddressError>.CreateSpecificError(SignUpWithAddressError.Invalid_Height);
                        // The length-limit codes each keep their own specific error, unlike the
                        // format codes above, so the caller can point to the field that is too
                        // long.
                        case SignUpWithAddressErrors.AddressFirstNameLengthExceedsTheLimit:
                            return Common.TicketingServiceResult<EmptyContent, SignUpWithAddressError>.CreateSpecificError(SignUpWithAddressError.Invalid_LongFirstName);
                        case SignUpWithAddressErrors.AddressLastNameLengthExceedsTheLimit:
                            return Common.TicketingServiceResult<EmptyContent, SignUpWithAddressError>.CreateSpecificError(SignUpWithAddressError.Invalid_LongLastName);
                        case SignUpWithAddressErrors.AddressCompanyNameLengthExceedsTheLimit:
                            return Common.TicketingServiceResult<EmptyContent, SignUpWithAddressError>.CreateSpecificError(SignUpWithAddressError.Invalid_LongCompanyName);
                        case SignUpWithAddressErrors.AddressDepartmentLengthExceedsTheLimit:
                            return Common.TicketingServiceResult<EmptyContent, SignUpWithAddressError>.CreateSpecificError(SignUpWithAddressError.Invalid_LongDepartment);
                        case SignUpWithAddressErrors.AddressStreetNameLengthExceedsTheLimit:
                            return Common.TicketingServiceResult<EmptyContent, SignUpWithAddressError>.CreateSpecificError(SignUpWithAddressError.Invalid_LongStreetname);
                        case SignUpWithAddressErrors.HouseNumberSuffixLengthExceedsTheLimit:
                            return Common.TicketingServiceResult<EmptyContent, SignUpWithAddressError>.CreateSpecificError(SignUpWithAddressError.Invalid_LongHouseNumberSuffix);
                        // Any code not listed, including codes added on the server later, becomes
                        // Unexpected_Business_Error_ContactSupport.
                        default:
                            return Common.TicketingServiceResult<EmptyContent, SignUpWithAddressError>.CreateSpecificError(SignUpWithAddressError.Unexpected_Business_Error_ContactSupport);
                    }
                }

                // Reached only when the response carries no Error object, which is then reported
                // as a common UnexpectedError.
                return Common.TicketingServiceResult<EmptyContent, SignUpWithAddressError>.CreateCommonError(CommonError.UnexpectedError);
            });
        }


        /// <summary>
        /// auth defaults to null; it is converted and passed both to the authentication check and
        /// to the edit call.
        /// </summary>
        public async virtual Task<IResult<IAddress, EditAddressError>> EditAddress(IAddress address, IAuthentication auth = null)
        {
            // As in sign-up, connectivity is checked before authentication or validation.
            var connectivityCheckResult = await _connectivityChecker.CheckConnectionAsync().ConfigureAwait(false);

            if (connectivityCheckResult == ConnectivityError.NoConnection)
            {
                return Common.TicketingServiceResult<IAddress, EditAddressError>.CreateCommonError(CommonError.NoConnection);
            }

            // check authentication
            if (!VasWebApi.CheckAuthentication(Utilities.TicketingServiceModelsToWebApiModelsConverter.ConvertAuthentication(auth)))
            {
                // A failed authentication check returns NoUserAuth before the address is
                // inspected.
                return Common.TicketingServiceResult<IAddress, EditAddressError>.CreateCommonError(CommonError.NoUserAuth);
            }

            // Here the length check runs before the completeness check, the reverse of the order
            // in SignUpWithAddress, so a too-long field is reported even on an incomplete address.
            var checkCharLimitResult = CheckEditAddressCharacterLimit(address);
            if(checkCharLimitResult.SpecificError != EditAddressError.Null)
            {
                return checkCharLimitResult;
            }

            // address is dereferenced by the length check before this point, so it must not be
            // null.
            var resultOfAddressCheck = CompleteAddressProvided(address);

            // if all required fields given and complete country
            if (!resultOfAddressCheck.Item1 || string.IsNullOrWhiteSpace(address.Id))
            {
                // An address without a non-blank Id cannot be matched on the server and gets the
                // same InvalidAddress as an incomplete one.
                return Common.TicketingServiceResult<IAddress, EditAddressError>.CreateSpecificError(EditAddressError.InvalidAddress);
            }

            // else map contracts address to vas address
            Address webApiAddress = Utilities.TicketingServiceModelsToWebApiModelsConverter.ConvertAddress(address);

            // The same converted auth is passed again; the address sent is the converted copy, not
            // the contract object.
            var editAddressResult = await VasWebApi.EditAddress(webApiAddress, Utilities.TicketingServiceModelsToWebApiModelsConverter.ConvertAuthentication(auth)).ConfigureAwait(false);

            // return result according to content availability
            if (editAddressResult.Success && editAddressResult.Content != null)
            {
                // The server's returned address is converted back, so the caller receives the
                // stored version rather than the one it sent in.
                var tsAddress = Utilities.WebApiModelsToTicketingServiceModelsConverter.ConvertAddress(editAddressResult.Content);

                return Common.TicketingServiceResult<IAddress, EditAddressError>.CreateSuccess((IAddress) tsAddress);
            }

            // Errors are mapped to EditAddressError through HandleError with this lambda, as in
            // sign-up.
            return HandleError<IAddress, EditAddressError, Address>(editAddressResult, () =>
            {
                // connection error is handled for every method already
                if (editAddressResult.Error != null)
                {
                        // Four codes are mapped to InvalidAddress: address not found, and the
                        // address being referenced by a park, earlier custom tickets or the
                        // current profile settings.
                        switch ((EditAddressErrors)editAddressResult.Error.Code)
                        {
                            case EditAddressErrors.AddressNotFound:
                            case EditAddressErrors.AddressIsReferencedBySelectedPark:
                            case EditAddressErrors.AddressIsReferencedByPreviouslyIssuedCustomTickets:
                            case EditAddressErrors.AddressIsReferencedByCurrentProfileSettings:
                                return Common.TicketingServiceResult<IAddress, EditAddressError>.CreateSpecificError(EditAddressError.InvalidAddress);
                            // Unlisted codes break out of the switch and end in the GenericFailure
                            // below, together with responses that have no Error.
                            default:
                            break;
                        }
                    }

                // Unlike sign-up, unmapped server errors become a common GenericFailure rather
                // than a specific error.
                return Common.TicketingServiceResult<IAddress, EditAddressError>.CreateCommonError(CommonError.GenericFailure);
            });
        }

        /// <summary>
        /// isForceUpdate is only passed through to UpdateUserDataInternal; its effect is decided
        /// there.
        /// </summary>
        public async Task<IResult<EmptyContent, EmptyError>> UpdateUserData(IAuthentication auth = null, bool isForceUpdate = false)
        {
            // The IUser content and the AccountError of the internal result are discarded; only
            // Success is read.
            IResult<IUser, AccountError> updateUserResult = await UpdateUserDataInternal(auth, isForceUpdate).ConfigureAwait(false);

            if (updateUserResult.Success)
            {
                return Common.TicketingServiceResult<EmptyContent, EmptyError>.CreateSuccess(new EmptyContent());
            }

            // Any failure is reduced to CommonError.Null, so callers cannot see why the update
            // failed.
            return Common.TicketingServiceResult<EmptyContent, EmptyError>.CreateCommonError(CommonError.Null);
        }
    }
}
