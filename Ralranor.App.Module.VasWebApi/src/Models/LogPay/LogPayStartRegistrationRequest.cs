namespace Ralranor.App.Module.VasWebApi.Models.LogPay
{
    /// <summary>
    /// Starts a customer registration at LogPay without choosing a pay method.
    /// </summary>
    public class LogPayStartRegistrationRequest
    {
        public string SuccessUrl { get; set; }

        public string CancelUrl { get; set; }

        public string ErrorUrl { get; set; }
        
        /// <summary>
        /// User email address
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// User's gender for transmission to LogPay backend
        /// </summary>
        public LogpayGender Gender { get; set; }

        /// <summary>
        /// User's first name
        /// </summary>
        public string Firstname { get; set; }

        /// <summary>
        /// User's last name
        /// </summary>
        public string Lastname { get; set; }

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
