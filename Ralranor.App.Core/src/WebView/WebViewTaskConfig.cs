/*
 * Holds the default redirect scheme names for success, error and cancel, which BaseWebViewTask
 * copies when it is constructed.
 */
namespace Ralranor.App.Core.WebView
{
    public class WebViewTaskConfig
    {
        public string RedirectSuccessfullScheme { get; set; } = "stsappredirectsuccessfull";
        public string RedirectErrorScheme { get; set; } = "stsappredirecterror";
        public string RedirectCancelScheme { get; set; } = "stsappredirectcancel";
    }
}
