/*
 * Holds four settable strings: a header and a message for a permission dialog, plus labels for a
 * go-to-app-settings button and a cancel button.
 */
namespace Ralranor.App.Core.Droid.Services
{
    public class PermissionDialogConfig
    {
        public string PermissionDontAskAgainHeader { get; set; }
        public string PermissionDontAskAgainMessage { get; set; }
        public string GoToAppSettings { get; set; }
        public string Cancel { get; set; }
    }
}
