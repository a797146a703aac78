/*
 * Holds a user id together with its OpenID token response.
 */
namespace Ralranor.App.Dordalio.Models.CiboModels
{
    public class CiboSessionModel
    {
        public string UserId { get; set; }
        public OpenIdTokenResponse Token { get; set; }
    }
}
