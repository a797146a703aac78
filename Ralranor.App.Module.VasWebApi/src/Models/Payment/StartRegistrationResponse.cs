/*
 * Result of starting a registration: redirect URL, user id, HTML code and pay method id.
 */
namespace Ralranor.App.Module.VasWebApi.Models.Payment
{
    public class StartRegistrationResponse
    {
        public string RedirectUrl { get; set; }
        public string UserId { get; set; }
        public string HtmlCode { get; set; }
        public string PayMethodId { get; set; }
    }
}
