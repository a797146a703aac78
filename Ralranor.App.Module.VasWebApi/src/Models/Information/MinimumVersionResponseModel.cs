/*
 * Minimum app version strings, one for Android and one for iOS.
 */
namespace Ralranor.App.Module.VasWebApi.Models.Information
{
    public class MinimumVersionResponseModel
    {
        public string AndroidVersion { get; set; }
        public string IosVersion { get; set; }
    }
}
