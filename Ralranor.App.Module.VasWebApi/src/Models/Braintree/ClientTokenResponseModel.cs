/*
 * Wraps one client token string as a single-property model.
 */
namespace Ralranor.App.Module.VasWebApi.Models.Braintree
{
    public class ClientTokenResponseModel
    {
        public string ClientToken { get; set; }
    }
}
