/*
 * Customer data, password rules and address operations of the ticketing service, each forwarding
 * to the customer data strategy or the VasWebApi client and wrapping the outcome in a
 * TicketingServiceResult. ChangeUserData, GetAddresses and CreateAddress first ask the
 * connectivity checker and return ServiceNotAvaliable without a remote call when there is no
 * connection. Authentication is converted to the web API model before each remote call, and
 * returned web API models are converted back into service models. Failed web API calls go through
 * HandleError with a fallback that picks a specific error for known codes or OperationFailed
 * otherwise.
 */
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Settings;
using Ralranor.App.Module.Ticketing.TicketingService.Common;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.Account;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.TicketingService.Utilities;
using Ralranor.App.Module.VasWebApi.Models.Account;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Module.Ticketing.TicketingService
{
    public partial class TicketingService : ITicketingService
    {
        /// <summary>
        /// Virtual, so a derived service can change how data is saved while ChangeUserData keeps
        /// its result mapping; the second strategy argument is always passed as null here.
        /// </summary>
        protected virtual async Task<SaveCustomerDataResult> SaveUserData(IUser newData, IAuthentication auth = null, string externalPassword = null)
        {
            var result = await this._customerDataStrategy.SaveCustomerData(newData, null, TicketingServiceModelsToWebApiModelsConverter.ConvertAuthentication(auth), externalPassword);
            return result;
        }

        public virtual async Task<IResult<ISession, ChangeUserDataError>> ChangeUserData(IUser newData, IAuthentication auth = null, string externalPassword = null)
        {
            var connectionError = await this._connectivityChecker.CheckConnectionAsync();
            if (connectionError == ConnectivityError.NoConnection)
            {
                return TicketingServiceResult<ISession, ChangeUserDataError>.CreateCommonError(CommonError.ServiceNotAvaliable);
            }

            // The saved result is read in a fixed order: a returned session wins even if errors
            // are also set, then a common error, then a specific error.
            var saveUserDataResult = await this.SaveUserData(newData, auth, externalPassword); SaveCustomerDataResult result = saveUserDataResult;
            var sessionData = result.Session;
            if (sessionData != null)
            {
                return TicketingServiceResult<ISession, ChangeUserDataError>.CreateSuccess(sessionData);
            }
            if (result.CommonError != CommonError.Unspecified)
            {
                return TicketingServiceResult<ISession, ChangeUserDataError>.CreateCommonError(result.CommonError);
            }
            else if (result.ChangeUserDataError != ChangeUserDataError.Unspecified)
            {
                // Whatever specific error the strategy reported, the caller only ever sees
                // Rt_ChangeUserFailed.
                return TicketingServiceResult<ISession, ChangeUserDataError>.CreateSpecificError(ChangeUserDataError.Rt_ChangeUserFailed);
            }
            else
            {
                // With no session and no error of either kind the call counts as a success
                // carrying a null session, so callers must handle a null value on success.
                return TicketingServiceResult<ISession, ChangeUserDataError>.CreateSuccess(null);
            }
        }

        public async Task<IResult<IUser, AccountError>> GetCustomer(IAuthentication auth = null)
        {
            // Unlike ChangeUserData, no connectivity check is made in this method itself; the
            // result of UpdateUserDataInternal is passed through unchanged.
            var result = await this.UpdateUserDataInternal(auth);
            return result;
        }

        public async Task<IResult<PasswordValidityRules, PasswordValidityRulesError>> GetPasswordValidityRules()
        {
            var result = await this.VasWebApi.GetPasswordSecurityRules();

            if (result.Success)
            {
                var rules = WebApiModelsToTicketingServiceModelsConverter.ConvertPasswordSecurityRules(result.Content);
                return TicketingServiceResult<PasswordValidityRules, PasswordValidityRulesError>.CreateSuccess(rules);
            }
            // A failed call goes through the shared error handling, which falls back to a generic
            // operation failure.
            return this.HandleError(result,
                () => TicketingServiceResult<PasswordValidityRules, PasswordValidityRulesError>.CreateCommonError(CommonError.OperationFailed));
        }

        public async Task<IResult<IEnumerable<IAddress>, GetAddressErrors>> GetAddresses(AddressType type, IAuthentication auth = null)
        {
            var connectionError = await this._connectivityChecker.CheckConnectionAsync();
            if (connectionError == ConnectivityError.NoConnection)
            {
                return TicketingServiceResult<IEnumerable<IAddress>, GetAddressErrors>.CreateCommonError(CommonError.ServiceNotAvaliable);
            }

            AddressTypes vasWebApiType;
            // Maps the service's address type onto the web API enum; an unknown value throws
            // before any remote call is made.
            switch (type)
            {
                case AddressType.All:
                    vasWebApiType = AddressTypes.AllAddressTypes;
                    break;
                case AddressType.Billing:
                    vasWebApiType = AddressTypes.BillingAddress;
                    break;
                case AddressType.Delivery:
                    vasWebApiType = AddressTypes.DeliveryAddress;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }

            var result = await this.VasWebApi.Addresses(vasWebApiType, TicketingServiceModelsToWebApiModelsConverter.ConvertAuthentication(auth));

            if (result.Success)
            {
                // Select is lazy, so each address is converted only when the caller enumerates the
                // result, and again on every further enumeration.
                var client = result.Content.Select(vasAddress =>
                {
                    return WebApiModelsToTicketingServiceModelsConverter.ConvertAddress(vasAddress);
                });
                return TicketingServiceResult<IEnumerable<IAddress>, GetAddressErrors>.CreateSuccess(client);
            }

            return this.HandleError(result,
                () =>
                {
                    // Error codes 0 to 3 become CantGetAddresses; for example code 2 gives
                    // CantGetAddresses, while code 7 gives OperationFailed.
                    var errorCode = result.Error.Code;
                    switch (errorCode)
                    {
                        case 0:
                        case 1:
                        case 2:
                        case 3:
                            return TicketingServiceResult<IEnumerable<IAddress>, GetAddressErrors>.CreateSpecificError(GetAddressErrors.CantGetAddresses);
                        default:
                            return TicketingServiceResult<IEnumerable<IAddress>, GetAddressErrors>.CreateCommonError(CommonError.OperationFailed);
                    }
                });
        }

        /// <remarks>
        /// In case of success also supply the result here.
        /// </remarks>
        public virtual async Task<IResult<IAddress, CreateAddressError>> CreateAddress(IAddress address, IAuthentication auth = null)
        {
            var connectionError = await this._connectivityChecker.CheckConnectionAsync();
            if (connectionError == ConnectivityError.NoConnection)
            {
                return TicketingServiceResult<IAddress, CreateAddressError>.CreateCommonError(CommonError.ServiceNotAvaliable);
            }

            // The authentication check runs before any validation, so an unauthorized caller gets
            // NotAuthorized even for an invalid address.
            if (!this.VasWebApi.CheckAuthentication(TicketingServiceModelsToWebApiModelsConverter.ConvertAuthentication(auth)))
            {
                return TicketingServiceResult<IAddress, CreateAddressError>.CreateCommonError(CommonError.NotAuthorized);
            }

            // The duplicate address check is made only when no explicit authentication is given.
            if (auth == null)
            {
                if (this.CheckAddressExistent(address))
                {
                    return TicketingServiceResult<IAddress, CreateAddressError>.CreateSpecificError(CreateAddressError.AlreadyExistingAddress);
                }
            }

            // The character limit check returns a full result; if it names a specific error that
            // result is returned as is.
            var maxLengthCheck = this.CheckAddressCharacterLimit(address);
            if (maxLengthCheck.SpecificError != CreateAddressError.Unspecified)
            {
                return maxLengthCheck;
            }

            // Item1 tells whether the address is complete and Item2 holds the error to report when
            // it is not.
            var validationResult = this.CompleteAddressProvided(address);
            if (!validationResult.Item1)
            {
                return TicketingServiceResult<IAddress, CreateAddressError>.CreateSpecificError(validationResult.Item2);
            }

            var model = TicketingServiceModelsToWebApiModelsConverter.ConvertAddress(address);

            var createAddressResult = await this.VasWebApi.CreateAddress(model, TicketingServiceModelsToWebApiModelsConverter.ConvertAuthentication(auth));

            // A successful call that returns no content is not treated as success and falls
            // through to the error handling.
            if (createAddressResult.Success && createAddressResult.Content != null)
            {
                var ad = WebApiModelsToTicketingServiceModelsConverter.ConvertAddress(createAddressResult.Content);
                return TicketingServiceResult<IAddress, CreateAddressError>.CreateSuccess(ad);
            }

            return this.HandleError(createAddressResult, 
                () => 
                {
                    // Without an error object, or for any code outside 0 to 3, the fallback
                    // reports OperationFailed; codes 0 to 3 become CouldNotCreateAddress.
                    if (createAddressResult.Error != null)
                    {
                        var errorCode = createAddressResult.Error.Code;
                        switch (errorCode)
                        {
                            case 0:
                            case 1:
                            case 2:
                            case 3:
                                return TicketingServiceResult<IAddress, CreateAddressError>.CreateSpecificError(CreateAddressError.CouldNotCreateAddress);
                        }
                    }
                    return TicketingServiceResult<IAddress, CreateAddressError>.CreateCommonError(CommonError.OperationFailed);
                }, true);
        }
    }
}
