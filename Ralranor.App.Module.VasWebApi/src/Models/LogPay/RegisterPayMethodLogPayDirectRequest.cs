/*
 * Request body carrying a single token string for a direct pay method registration.
 */
namespace Ralranor.App.Module.VasWebApi.Models.LogPay
{
    public class RegisterPayMethodLogPayDirectRequest
    {
        public string Token { get; set; }
    }
}
