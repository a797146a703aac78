/*
 * Builds the start-registration requests sent to LogPay. One builder serves the generic start
 * endpoint used by prepaid and credit card, and two serve the pay-method endpoint used by Amazon
 * Pay and SEPA. The builders are pure mappings with no shared state. They differ in which fields
 * they set: only the Amazon Pay and SEPA builders include DeviceId, only SEPA sets
 * SelectedPayMethod, and only SEPA leaves the street unset when a part is missing.
 */
using Ralranor.App.Module.Payment.LogPay.Models;
using Ralranor.App.Module.VasWebApi.Models.LogPay;

namespace Ralranor.App.Module.Payment.LogPay.Utilities
{
    /// <summary>
    /// Maps user parameters to provider start-registration requests. The country is lowercased, the
    /// birth date is split into parts and the gender is mapped, with any value other than male or
    /// female becoming divers.
    /// </summary>
    public static class LogPayRequestHelper
    {
        /// <summary>
        /// Returns a request without SelectedPayMethod, so the caller has to set it before sending.
        /// </summary>
        public static LogPayStartPayMethodRegistrationRequest GetAmazonPayStartRegistrationModel(
            LogPayAmazonPayParameters parameter, string successUrl, string errorUrl)
        {
            {
                // ToLowerInvariant keeps CountryCode independent of the device culture; a
                // culture-sensitive ToLower under a Turkish culture would turn "I" into a dotless
                // "ı".
                return new LogPayStartPayMethodRegistrationRequest
                {
                    Firstname = parameter.Firstname,
                    Lastname = parameter.Lastname,
                    CountryCode = parameter.Country.ToString().ToLowerInvariant(),
                    BirthYear = parameter.Birth.Year,
                    BirthMonth = parameter.Birth.Month,
                    BirthDay = parameter.Birth.Day,
                    Email = parameter.Email,
                    City = parameter.Place,
                    Zip = parameter.PostCode,
                    StreetWithNumber = parameter.Street + " " + parameter.Housenumber,
                    DeviceId = parameter.DeviceId,
                    Gender = parameter.Gender == Ticketing.Contracts.Common.Gender.Male
                        ? LogpayGender.Male
                        : parameter.Gender == Ticketing.Contracts.Common.Gender.Female
                            ? LogpayGender.Female
                            : LogpayGender.Divers,
                    SuccessUrl = successUrl,
                    CancelUrl = errorUrl
                };
            }
        }

        /// <summary>
        /// Takes the base parameter type, so prepaid and credit-card parameters both map through
        /// it. Fields beyond the base type are not copied, and DeviceId is never set.
        /// </summary>
        public static LogPayStartRegistrationRequest GetStartRegistrationModel(LogpayBaseParameters parameter, string successUrl, string errorUrl)
        {
            // Street and house number are always joined with a space, so a missing part leaves a
            // stray space; e.g. street "Main" with a null house number gives "Main ".
            return new LogPayStartRegistrationRequest
            {
                Firstname = parameter.Firstname,
                Lastname = parameter.Lastname,
                CountryCode = parameter.Country.ToString().ToLowerInvariant(),
                BirthYear = parameter.Birth.Year,
                BirthMonth = parameter.Birth.Month,
                BirthDay = parameter.Birth.Day,
                Email = parameter.Email,
                City = parameter.Place,
                Zip = parameter.PostCode,
                StreetWithNumber = parameter.Street + " " + parameter.Housenumber,
                Gender = parameter.Gender == Ticketing.Contracts.Common.Gender.Male
                    ? LogpayGender.Male
                    : parameter.Gender == Ticketing.Contracts.Common.Gender.Female
                        ? LogpayGender.Female
                        : LogpayGender.Divers,
                SuccessUrl = successUrl,
                CancelUrl = errorUrl
            };
        }

        /// <summary>
        /// A null parameter throws NullReferenceException at the first field read, so the
        /// null-conditional on DeviceId never gets to act.
        /// </summary>
        public static LogPayStartPayMethodRegistrationRequest GetSepaStartRegistrationModel(
           LogPaySepaExternalParameters parameter, string successUrl, string errorUrl)
        {
            // StreetWithNumber is set only when both parts have non-whitespace text. For example,
            // "Main" with "12" gives "Main 12", while "Main" with " " gives null rather than the
            // "Main  " the other builders would produce.
            return new LogPayStartPayMethodRegistrationRequest
            {
                SelectedPayMethod = LogPayPayMethods.PostpayDirectDebit,
                Firstname = parameter.Firstname,
                Lastname = parameter.Lastname,
                CountryCode = parameter.Country.ToString().ToLowerInvariant(),
                BirthYear = parameter.Birth.Year,
                BirthMonth = parameter.Birth.Month,
                BirthDay = parameter.Birth.Day,
                Email = parameter.Email,
                City = parameter.Place,
                Zip = parameter.PostCode,
                StreetWithNumber =
                    !string.IsNullOrWhiteSpace(parameter.Street) && !string.IsNullOrWhiteSpace(parameter.Housenumber)
                        ? parameter.Street + " " + parameter.Housenumber
                        : null,
                Gender = parameter.Gender == Ticketing.Contracts.Common.Gender.Male
                    ? LogpayGender.Male
                    : parameter.Gender == Ticketing.Contracts.Common.Gender.Female
                        ? LogpayGender.Female
                        : LogpayGender.Divers,
                
                DeviceId = parameter?.DeviceId,
                SuccessUrl = successUrl,
                CancelUrl = errorUrl
            };
        }
    }
}
