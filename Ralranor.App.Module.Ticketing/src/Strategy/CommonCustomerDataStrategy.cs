/*
 * Connects the ticketing user model to the VAS web API's customer model. Reading fetches a
 * Customer and converts it into an IUser. Saving converts an IUser back into a Customer and posts
 * it. A save runs in a fixed order: authentication check, conversion, a skip when nothing changed,
 * the post, then mapping the response to either a rebuilt session or a pair of error enums. The
 * injected IVasWebApi is the only state and is used for every backend call; the virtual and
 * protected members let subclasses replace single steps.
 */
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;
using Ralranor.App.Module.Ticketing.TicketingService.Strategy.Account;
using Ralranor.App.Module.Ticketing.TicketingService.Utilities;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Account;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.WebApi;
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

using Gender = Ralranor.App.Module.Ticketing.Contracts.Common.Gender;
using IAuthentication = Ralranor.App.Module.VasWebApi.WebApi.IAuthentication;
namespace Ralranor.App.Module.Ticketing.Strategy
{
    public class CommonCustomerDataStrategy : ICustomerDataStrategy
    {
        /// <summary>
        /// Set once in the constructor and shared with subclasses; every backend read and write in
        /// this class goes through it.
        /// </summary>
        protected readonly IVasWebApi WebApi;

        public CommonCustomerDataStrategy(IVasWebApi webApi)
        {
            WebApi = webApi;
        }

        /// <summary>
        /// Returns the raw web API response untouched, so callers can still inspect Success,
        /// HttpStatus and Error themselves.
        /// </summary>
        public virtual async Task<WebApiResponse<Customer, VasWebApiError>> GetCustomerData(IAuthentication auth = null, CancellationToken ct = default)
        {
            var result = await WebApi.GetCustomerData(auth, ct);

            return result;
        }

        public virtual async Task<IUser> GetUserData(IAuthentication auth = null, CancellationToken ct = default)
        {
            var response = await GetCustomerData(auth, ct);
            // A failed response and a successful one with null content both yield null, so callers
            // of GetUserData cannot tell a backend error from an empty result.
            if (response.Success)
            {
                var customer = response.Content;
                return customer != null ? ConvertToUser(customer) : null;
            }

            return null;
        }

        public virtual async Task<SaveCustomerDataResult> SaveCustomerData(IUser newData, ISession session, IAuthentication auth = null, string externalPassword = null)
        {
            // Ensure extension cannot access any user data without anonymous authentication
            if (!WebApi.CheckAuthentication(auth))
            {
                // Returns before any conversion or post, so a rejected auth never reaches the
                // backend.
                return new SaveCustomerDataResult
                {
                    CommonError = CommonError.UserAccess,
                    ChangeUserDataError = ChangeUserDataError.NoError
                };
            }

            var customer = ConvertToCustomer(newData, session);
            // An explicit externalPassword overrides the session password that ConvertToCustomer
            // already copied; for example, "x" with a session password "y" posts "x", while null
            // keeps "y".
            customer.ExternalPassword = externalPassword ?? session?.Credentials?.Password;

            // PKS-1534: no need to compare changes, if real user instead of technical user
            if (auth == null && CompareUserData(session.User, customer))
            {
                // Unchanged data on the no-auth path reports success without calling the backend
                // and without a new Session, so the caller keeps its current session.
                return new SaveCustomerDataResult
                {
                    CommonError = CommonError.NoError,
                    ChangeUserDataError = ChangeUserDataError.NoError
                };
            }

            var result = await ExecuteSaveCustomerData(customer, auth);

            // Success with null Content is not treated as success; it goes to HandleSaveError and
            // ends up mapped by Error code, usually as Unknown.
            if (result.Success && result.Content != null)
            {
                return HandleSaveSuccess(result, newData, session, auth);
            }

            return HandleSaveError(result);
        }

        public virtual async Task<WebApiResponse<CustomerStatus, VasWebApiError>> CustomerStatus(string emailAddress, CancellationToken ct = default)
        {
            var response = await WebApi.CustomerStatus(emailAddress, ct);

            return response;
        }

        /// <summary>
        /// Virtual so subclasses can change how the converted customer is sent, while
        /// SaveCustomerData keeps its checks and result mapping.
        /// </summary>
        protected virtual async Task<WebApiResponse<Customer, VasWebApiError>> ExecuteSaveCustomerData(Customer customer, IAuthentication auth)
        {
            var changeUserDataResult = await WebApi.PostCustomerData(customer, auth);
            return changeUserDataResult;
        }

        /// <summary>
        /// The checks run from most specific transport failure to backend error code, and the first
        /// match wins. A timeout is reported as a timeout even if it also carries a status or
        /// exception.
        /// </summary>
        protected SaveCustomerDataResult HandleSaveError(WebApiResponse<Customer, VasWebApiError> changeUserDataResult)
        {
            if (changeUserDataResult.IsTimeoutError())
            {
                return new SaveCustomerDataResult
                {
                    CommonError = CommonError.TimeoutError,
                    ChangeUserDataError = ChangeUserDataError.NoError
                };
            }
            if (changeUserDataResult.HttpStatus == HttpStatusCode.Unauthorized)
            {
                return new SaveCustomerDataResult()
                {
                    CommonError = CommonError.UserAccess,
                    ChangeUserDataError = ChangeUserDataError.NoError
                };
            }
            // Compares the exact runtime type, so an exception type derived from
            // HttpRequestException does not match here and falls through to the error-code switch.
            if (changeUserDataResult.Exception?.GetType() == typeof(HttpRequestException))
            {
                return new SaveCustomerDataResult
                {
                    CommonError = CommonError.Connection,
                    ChangeUserDataError = ChangeUserDataError.NoError
                };
            }
            // A null Error gives a null code that matches no case and reaches the final Unknown.
            // For example, code 3 maps to EmailAlreadyTaken, and code 6 maps to Unknown, the same
            // as any unlisted code.
            switch (changeUserDataResult.Error?.Code)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                    return new SaveCustomerDataResult
                    {
                        CommonError = CommonError.NoError,
                        ChangeUserDataError = ChangeUserDataError.EmailAlreadyTaken
                    };
                case 5:
                case 6:
                    return new SaveCustomerDataResult
                    {
                        CommonError = CommonError.NoError,
                        ChangeUserDataError = ChangeUserDataError.Unknown
                    };
            }

            return new SaveCustomerDataResult
            {
                CommonError = CommonError.NoError,
                ChangeUserDataError = ChangeUserDataError.Unknown
            };
        }

        /// <summary>
        /// Email comes from the session credentials first, then from the user if it is the concrete
        /// TicketingService User type, else the empty string. Salutation is "Sir" only for
        /// Gender.Male and "Madam" for every other gender value.
        /// </summary>
        protected Customer ConvertToCustomer(IUser user, ISession session)
        {
            var customer = new Customer
            {
                EMail = session?.Credentials?.Email ?? (user as TicketingService.Models.Account.User)?.Email ?? "",
                SocialPassNumber = user.SocialPassNumber,
                ApprenticeCardNumber = user.ApprenticeCardNumber,
                CustomerNumber = user.CustomerNumber,
                BirthDate = user.BirthDate,
                ExternalPassword = session?.Credentials?.Password,
                Telephone = user.PhoneNumber,
                Firstname = user.FirstName,
                Lastname = user.LastName,
                Addition = user.Addition,
                Salutation = user.Gender == Gender.Male ? "Sir" : "Madam",
                Gender = TicketingServiceModelsToWebApiModelsConverter.ConvertGender(user.Gender),
                DataProtectionRulesAcceptanceDate = user.DataProtectionRulesAcceptanceDate,
                DataProtectionRulesAccepted = user.DataProtectionRulesAccepted,
                GeneralTermsAndConditionsAcceptanceDate = user.GeneralTermsAndConditionsAcceptanceDate,
                GeneralTermsAndConditionsAccepted = user.GeneralTermsAndConditionsAccepted,
                MarketingByMailAcceptanceDate = user.MarketingByMailAcceptanceDate,
                MarketingByMailAccepted = user.MarketingByMailAccepted
            };

            return customer;
        }

        /// <summary>
        /// Builds the reverse mapping of ConvertToCustomer. Gender, salutation, password and
        /// addresses are not copied back, so the returned user leaves those at their defaults.
        /// </summary>
        protected IUser ConvertToUser(Customer customer)
        {
            var user = new User
            {
                FirstName = customer.Firstname,
                LastName = customer.Lastname,
                Email = customer.EMail,
                BirthDate = customer.BirthDate,
                DataProtectionRulesAccepted = customer.DataProtectionRulesAccepted,
                DataProtectionRulesAcceptanceDate = customer.DataProtectionRulesAcceptanceDate,
                GeneralTermsAndConditionsAcceptanceDate = customer.GeneralTermsAndConditionsAcceptanceDate,
                GeneralTermsAndConditionsAccepted = customer.GeneralTermsAndConditionsAccepted,
                MarketingByMailAcceptanceDate = customer.MarketingByMailAcceptanceDate,
                MarketingByMailAccepted = customer.MarketingByMailAccepted,
                PhoneNumber = customer.Telephone,
                ApprenticeCardNumber = customer.ApprenticeCardNumber,
                SocialPassNumber = customer.SocialPassNumber,
                CustomerNumber = customer.CustomerNumber,
                Addition = customer.Addition
            };

            return user;
        }

        /// <summary>
        /// With no auth, it builds a new Session that keeps the old credentials, token, flags and
        /// addresses. Names, phone, customer number, addition and all consent fields come from the
        /// backend response. Birth date, social pass and apprentice card numbers come from the
        /// submitted newData.
        /// </summary>
        protected SaveCustomerDataResult HandleSaveSuccess(WebApiResponse<Customer, VasWebApiError> changeUserDataResult, IUser newData, ISession session, IAuthentication auth)
        {
            if (auth == null)
            {
                var newSession = new Session
                {
                    BackgroundSystemType = session.BackgroundSystemType,
                    Credentials = session.Credentials,
                    Token = session.Token,
                    User = new User
                    {
                        FirstName = changeUserDataResult.Content.Firstname,
                        LastName = changeUserDataResult.Content.Lastname,
                        PhoneNumber = changeUserDataResult.Content.Telephone,
                        CustomerNumber = changeUserDataResult.Content.CustomerNumber,
                        Addition = changeUserDataResult.Content.Addition,
                        BirthDate = newData.BirthDate,
                        SocialPassNumber = newData.SocialPassNumber,
                        ApprenticeCardNumber = newData.ApprenticeCardNumber,
                        Addresses = session.User.Addresses, // Fixes PKS-1057
                        DataProtectionRulesAcceptanceDate = changeUserDataResult.Content.DataProtectionRulesAcceptanceDate,
                        DataProtectionRulesAccepted = changeUserDataResult.Content.DataProtectionRulesAccepted,
                        GeneralTermsAndConditionsAcceptanceDate = changeUserDataResult.Content.GeneralTermsAndConditionsAcceptanceDate,
                        GeneralTermsAndConditionsAccepted = changeUserDataResult.Content.GeneralTermsAndConditionsAccepted,
                        MarketingByMailAcceptanceDate = changeUserDataResult.Content.MarketingByMailAcceptanceDate,
                        MarketingByMailAccepted = changeUserDataResult.Content.MarketingByMailAccepted
                    },
                    IsPseudonymous = session.IsPseudonymous,
                    IsExpressCheckOutUser = session.IsExpressCheckOutUser
                };
                return new SaveCustomerDataResult
                {
                    Session = newSession,
                    CommonError = CommonError.NoError,
                    ChangeUserDataError = ChangeUserDataError.NoError
                };
            }
            // With an explicit auth, the caller's session is left as it was and no Session is
            // returned.
            return new SaveCustomerDataResult
            {
                CommonError = CommonError.NoError,
                ChangeUserDataError = ChangeUserDataError.NoError
            };
        }

        /// <summary>
        /// Decides whether the no-auth save can skip the post. Names use the static object.Equals,
        /// so two nulls count as equal. Email, gender, salutation and password are not compared, so
        /// a change limited to those fields is treated as unchanged.
        /// </summary>
        protected bool CompareUserData(IUser user, Customer customer)
        {

            bool isEqual = Equals(user.FirstName, customer.Firstname)
                && Equals(user.LastName, customer.Lastname)
                && user.BirthDate == customer.BirthDate
                && user.SocialPassNumber == customer.SocialPassNumber
                && user.ApprenticeCardNumber == customer.ApprenticeCardNumber
                && user.CustomerNumber == customer.CustomerNumber
                && user.Addition == customer.Addition
                && user.PhoneNumber == customer.Telephone
                && user.DataProtectionRulesAccepted == customer.DataProtectionRulesAccepted
                && user.DataProtectionRulesAcceptanceDate == customer.DataProtectionRulesAcceptanceDate
                && user.GeneralTermsAndConditionsAccepted == customer.GeneralTermsAndConditionsAccepted
                && user.GeneralTermsAndConditionsAcceptanceDate == customer.GeneralTermsAndConditionsAcceptanceDate
                && user.MarketingByMailAccepted == customer.MarketingByMailAccepted
                && user.MarketingByMailAcceptanceDate == customer.MarketingByMailAcceptanceDate;

            return isEqual;
        }
    }
}
