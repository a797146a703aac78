/*
 * Holds the text resources for one language that pay flows use for titles and error messages,
 * together with the language enum it is keyed by. The pay helper passes this configuration to the
 * error evaluation whenever a LogPay call does not yield a usable result.
 */
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Module.Payment.LogPay.Models
{
    public class LogPayTextConfiguration
    {
        public Language Language { get; set; }
        public ITextResource CreditCardSecurityCheckTitle { get; set; }
        public ITextResource PrepaidTitle { get; set; }
        public ITextResource CreditCardTitle { get; set; }
        public ITextResource SepaTitle { get; set; }
        public ITextResource SecurityCheckFailed { get; set; }
        public ITextResource SecurityCheckCancelled { get; set; }
        public ITextResource WebApiRegisterError { get; set; }
        public ITextResource GetCustomerNoPayMethodError { get; set; }
        public ITextResource UnknownError { get; set; }

        public ITextResource NoBrowserFoundError { get; set; }
        public ITextResource UserCanceledError { get; set; }
        public ITextResource TimeOutError { get; set; }
        public ITextResource ConnectionLossError { get; set; }

        public ITextResource RegistrationErrorRedirect { get; set; }
    }
}

namespace Ralranor.App.Module.Payment.LogPay
{
    /// <summary>
    /// German and English take the implicit values 0 and 1, and DE and EN are aliases, so
    /// Enum.Parse gives the same value for either spelling.
    /// </summary>
    public enum Language
    {
        German,
        English,
        // Names the Google Pay app provider (024) uses; aliases share the value of the member they name.
        DE = German, EN = English
    }
}
