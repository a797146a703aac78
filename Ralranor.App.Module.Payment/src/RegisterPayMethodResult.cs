/*
 * Implements the registration result as an immutable object, built only through static factories.
 * Success results come from a web API pay method, from a complete-registration response converted
 * into one, or from a start-registration response. CreateError builds a failed result with an
 * error code, message, display text and optional provider code. Every property is get-only and is
 * set once in a private constructor.
 */
using Ralranor.App.Module.VasWebApi.Models.Payment;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Module.Payment
{
    /// <inheritdoc />
    public class RegisterPayMethodResult : IRegisterPayMethodResult
    {

        /// <summary>
        /// Sets every property; failure results pass a null pay method.
        /// </summary>
        private RegisterPayMethodResult(bool success, RegisterPayMethodError error, string errorMessage, ITextResource errorMessageCode, VasWebApiPayMethod payMethod, int? errorCode = null)
        {
            Success = success;
            Error = error;
            ErrorMessage = errorMessage;
            ErrorMessageCode = errorMessageCode;
            PayMethod = payMethod;
            ErrorCode = errorCode;
        }

        /// <summary>
        /// Sets only Success and Error; payMethod is not read, so PayMethod, ErrorMessage,
        /// ErrorMessageCode and ErrorCode keep their defaults.
        /// </summary>
        private RegisterPayMethodResult(bool success, RegisterPayMethodError error, StartRegistrationResponse payMethod)
        {
            Success = success;
            Error = error;
        }

        public static RegisterPayMethodResult Create(StartRegistrationResponse payMethod)
        {
            return new RegisterPayMethodResult(true, RegisterPayMethodError.NoError, payMethod);
        }

        public bool Success { get; }

        public RegisterPayMethodError Error { get; }

        /// <inheritdoc />
        public VasWebApiPayMethod PayMethod { get; }

        public string ErrorMessage { get; }

        /// <summary>
        /// Not part of IRegisterPayMethodResult, so it can only be reached through this class.
        /// </summary>
        public ITextResource ErrorMessageCode { get; }

        public int? ErrorCode { get; }

        /// <summary>
        /// Always unsuccessful with a null pay method; errorCode stays null when omitted.
        /// </summary>
        public static RegisterPayMethodResult CreateError(RegisterPayMethodError error, string message, ITextResource messageCode, int? errorCode = null)
        {
            return new RegisterPayMethodResult(false, error, message, messageCode, null, errorCode);
        }

        /// <summary>
        /// Copies seven fields of the response into a new VasWebApiPayMethod and delegates to
        /// Create(VasWebApiPayMethod); a null response throws NullReferenceException on the first
        /// property read.
        /// </summary>
        public static RegisterPayMethodResult Create(CompleteRegistrationResponse completeRegistrationResponse)
        {
            var payMethod = new VasWebApiPayMethod
            {
                Holder = completeRegistrationResponse.Holder,
                CardValidUntil = completeRegistrationResponse.CardValidUntil,
                Ident = completeRegistrationResponse.Ident,
                ChargeCardType = completeRegistrationResponse.ChargeCardType,
                Info = completeRegistrationResponse.Info,
                ExternalReferenceNumber = completeRegistrationResponse.ExternalReferenceNumber,
                ExternalCustomerNumber = completeRegistrationResponse.ExternalCustomerNumber
            };

            return Create(payMethod);
        }

        /// <summary>
        /// Success with NoError; the message, display text and error code stay null.
        /// </summary>
        public static RegisterPayMethodResult Create(VasWebApiPayMethod payMethod)
        {
            return new RegisterPayMethodResult(true, RegisterPayMethodError.NoError, null, null, payMethod);
        }
    }
}
