/*
 * Describes an error from the web API: a numeric Code checked against the named constants, a
 * CodeType category, log references and optional third-party codes. It also defines an empty
 * NoContent type for calls whose success carries no body.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Ralranor.App.Module.VasWebApi.Models.Account;

namespace Ralranor.App.Module.VasWebApi
{
    public class VasWebApiError
    {
        /// <summary>
        /// Error codes by name, as a login strategy switches on Code: the sign-up list's number where
        /// it means the same, the others numbers of their own.
        /// </summary>
        public const int NoError = (int)SignUpErrors.Unknown;
        public const int InvalidPassword = (int)SignUpErrors.PasswordTooWeak;
        public const int MissingPostData = (int)SignUpErrors.IncompleteData;
        public const int InvalidEMail = (int)SignUpErrors.InvalidEmail;
        public const int UnknownUser = (int)SignUpErrors.NotFound;
        public const int EMailAlreadyTaken = (int)SignUpErrors.AccountEmailAddressExists;
        public const int FailedToQueueEMail = (int)SignUpErrors.SendActivationEMailFailed;
        public const int CustomerGenerationNotPossible = (int)SignUpErrors.CheckingIfAccountCanBeCreatedFailed;
        public const int CommunicationError = 2000;
        public const int Unauthorized = 2001;
        public const int InvalidMethod = 2002;
        public const int BankCommunication = 2003;
        public const int InvalidAccessToken = 2004;
        public const int InvalidMobileIdentString = 2005;
        public const int PlaceUnknownOrMissing = 2006;
        public const int InvalidReceivingBankDetails = 2007;

        public int Code { get; set; }

        /// <summary>
        /// CodeType is read and written as the enum member's name, not its number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public VasWebApiErrorCodeType CodeType { get; set; }

        public string LogEntryNumber { get; set; }

        public string Message { get; set; }

        public string LogId { get; set; }

        public string ThirdPartyErrorCode { get; set; }

        public string ThirdPartyErrorCodeBT { get; set; }

        public override string ToString()
        {
            // Multi-line text form that starts with a newline; LogEntryNumber is not included.
            return $"\nCode                {Code}\n" +
                $"CodeType              {CodeType}\n" +
                $"Message               {Message}\n" +
                $"LogId                 {LogId}\n" +
                $"ThirdPartyErrorCode   {ThirdPartyErrorCode}\n" +
                $"ThirdPartyErrorCodeBT {ThirdPartyErrorCodeBT}\n";
        }
    }

    /// <summary>
    /// Empty type passed as the success type argument where a call expects no response body, as the
    /// service DeleteCustomer call does.
    /// </summary>
    public class NoContent
    {
    }
}
