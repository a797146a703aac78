/*
 * Login request carrying an authentication code and an app clip upgrade email.
 */
namespace Ralranor.App.Module.VasWebApi.Models.Account
{
    public class LoginRequestModel
    {
        public string AuthenticationCode { get; set; }
        public string AppClipUpgradeEmailAddress { get; set; }
    }
}
