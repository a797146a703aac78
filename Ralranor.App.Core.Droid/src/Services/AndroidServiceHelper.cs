/*
 * Carries out device actions: copying to the clipboard, opening app settings, the dialer, URLs and
 * email. Each action first finds an activity through the presenter's top presentation and does
 * nothing when there is none. Only CopyText and OpenSettings use null-conditional access and fall
 * back to a Context service. The other methods dereference the presenter and TopPresentation
 * directly.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Net;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Xamarin.Essentials;

namespace Ralranor.App.Core.Droid.Services
{
    public class AndroidServiceHelper : IServiceHelper
    {
        private readonly ICoreApp _coreApp;
        public AndroidServiceHelper(ICoreApp coreApp)
        {
            this._coreApp = coreApp;
        }

        public void CopyText(string text)
        {
            // If the top view is not an Activity, the Context registered with the app is tried
            // instead, and it is used only if it is also an Activity.
            var activity = this._coreApp.GetService<IPresenter>()?.TopPresentation?.PlatformView as global::Android.App.Activity
                    ?? this._coreApp.GetService<Context>() as global::Android.App.Activity;

            if (activity != null)
            {
                var clipboardManager = (ClipboardManager)activity.GetSystemService(Context.ClipboardService);
                if (clipboardManager != null)
                {
                    // The clip has no label and carries the text as plain text.
                    var primaryClip = ClipData.NewPlainText(null, text);
                    clipboardManager.PrimaryClip = primaryClip;
                }
            }
        }

        public bool OpenSettings()
        {
            // Stays false only when no activity is found. Otherwise it becomes true as soon as the
            // settings intent is started.
            bool returnValue = false;
            var activity = this._coreApp.GetService<IPresenter>()?.TopPresentation?.PlatformView as global::Android.App.Activity
                           ?? this._coreApp.GetService<Context>() as global::Android.App.Activity;

            if (activity != null)
            {
                var intent = new Intent();
                // A "package" URI with this app's package name makes the app-details settings
                // screen open for this app.
                var uri = Uri.FromParts("package", activity.PackageName, null);
                intent.SetAction("android.settings.APPLICATION_DETAILS_SETTINGS");
                intent.SetData(uri);
                activity.StartActivity(intent);
                returnValue = true;
            }
            return returnValue;
        }

        public void OpenTelephone(string number)
        {
            var activity = this._coreApp.GetService<IPresenter>().TopPresentation.PlatformView as global::Android.App.Activity;

            if (activity != null)
            {
                string uri = "tel:" + number;
                // ActionDial opens the dialer with the number filled in but does not place the
                // call. For example, "123" becomes "tel:123".
                Intent intent = new Intent(Intent.ActionDial);
                intent.SetData(global::Android.Net.Uri.Parse(uri));
                activity.StartActivity(intent);
            }
        }

        public void OpenUrl(string urString)
        {
            var activity = this._coreApp.GetService<IPresenter>().TopPresentation.PlatformView as global::Android.App.Activity;

            if (activity != null && !string.IsNullOrEmpty(urString))
            {
                global::Android.Net.Uri uri = global::Android.Net.Uri.Parse(urString);
                if (uri != null)
                {
                    // ActionView lets the system pick which app handles the URI.
                    Intent download = new Intent(Intent.ActionView, uri);
                    activity.StartActivity(download);
                }
            }
        }

        public async Task WriteEmail(string[] recipients, string subject, string body, string[] attachmentFilePaths = null)
        {
            var activity = this._coreApp.GetService<IPresenter>().TopPresentation.PlatformView as global::Android.App.Activity;
            if (activity != null)
            {
                var message1 = new EmailMessage
                {
                    Subject = subject,
                    Body = body,
                    To = recipients.ToList(),
                };

                if (attachmentFilePaths != null && attachmentFilePaths.Length > 0)
                {
                    foreach (var attachmentFilePath in attachmentFilePaths)
                    {
                        if (!string.IsNullOrWhiteSpace(attachmentFilePath))
                        {
                            var fileName = Path.GetFileName(attachmentFilePath);
                            // Each attachment is copied under its own file name into the
                            // Essentials cache directory, replacing any file already there, and
                            // the message points at that copy.
                            var tmpFile = Path.Combine(FileSystem.CacheDirectory, fileName);
                            File.Copy(attachmentFilePath, tmpFile, true);

                            message1.Attachments.Add(new EmailAttachment(tmpFile));                            
                        }
                    }
                }

                // When no activity is found, the returned task completes without opening a
                // composer.
                await Email.ComposeAsync(message1);
            }
        }
    }
}
