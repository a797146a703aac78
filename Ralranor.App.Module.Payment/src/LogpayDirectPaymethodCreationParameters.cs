/*
 * Pay-method creation parameters that add one token string to PayMethodParameters.
 */
namespace Ralranor.App.Module.Payment
{
    public class LogpayDirectPaymethodCreationParameters : PayMethodParameters
    {
        public string Token { get; set; }
    }
}
