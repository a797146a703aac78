/*
 * Holds the terms, privacy policy and tracking info texts as strings.
 */
namespace Ralranor.App.Module.VasWebApi.Models.Legal
{
    public class LegalContent
    {
        public string Terms { get; set; }
        public string PrivacyPolicy { get; set; }
        public string TrackingInfo { get; set; }
    }
}
