namespace Ralranor.App.Module.VasWebApi.Models.LogPay
{
    /// <summary>
    /// Request object to start new LogPay pay method registration
    /// </summary>
    public class LogPayStartPayMethodRegistrationRequest
    {
        /// <summary>
        /// Return addresses the LogPay page redirects to after success, cancel or error.
        /// </summary>
        public string SuccessUrl { get; set; }

        public string CancelUrl { get; set; }

        public string ErrorUrl { get; set; }

        /// <summary>
        /// Pay method type ("creditcard" or "sepadirectdebit" for now).
        /// Optional parameter, if omitted a substitute pay method might
        /// be searched for and offered in their place.
        /// </summary>
        public LogPayPayMethods? SelectedPayMethod { get; set; }

        /// <summary>
        /// User email address
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// User's first name
        /// </summary>
        public string Firstname { get; set; }

        /// <summary>
        /// User's last name
        /// </summary>
        public string Lastname { get; set; }

        /// <summary>
        /// User's gender for transmission to LogPay backend
        /// </summary>
        public LogpayGender Gender { get; set; }

        /// <summary>
        /// User's birth year (for LogPay Prepaid)
        /// </summary>
        public int BirthYear { get; set; }

        /// <summary>
        /// User's birth month (for LogPay Prepaid)
        /// </summary>
        public int BirthMonth { get; set; }

        /// <summary>
        /// User's birth day (for LogPay Prepaid)
        /// </summary>
        public int BirthDay { get; set; }

        /// <summary>
        /// Device ID for Prepaid (so that my new card will be used after registration in the app)
        /// </summary>
        public string DeviceId { get; set; }

        /// <summary>
        /// User's country code
        /// </summary>
        public string CountryCode { get; set; }

        /// <summary>
        /// User's City
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// User's ZIP code
        /// </summary>
        public string Zip { get; set; }

        /// <summary>
        /// User's full street name and house number with letter (if applicable),
        /// e.g. "Am Hang 22a"
        /// </summary>
        public string StreetWithNumber { get; set; }
    }
}
