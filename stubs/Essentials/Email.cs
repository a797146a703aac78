// Stand-in for Xamarin.Essentials' Email, EmailMessage and EmailAttachment (over the Android host stand-in; see README "Stand-ins").
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.Core.Content;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Hands the message to Android as a send intent, as the platform's composer does: its
    /// attachments as content addresses of the package's file provider in the stream extra (a list
    /// of them, sent multiple, for more than one), readable by the mail app.
    /// </summary>
    public static class Email
    {
        public static Task ComposeAsync(EmailMessage message)
        {
            var attachments = message.Attachments?.Select(a => (IParcelable)FileProvider.GetUriForFile(Application.Context,
                Application.Context.PackageName + ".fileProvider", new Java.IO.File(a.FullPath))).ToList() ?? new List<IParcelable>();
            var intent = new Intent(attachments.Count > 1 ? Intent.ActionSendMultiple : Intent.ActionSend);
            intent.PutExtra(Intent.ExtraEmail, message.To?.ToArray());
            intent.PutExtra(Intent.ExtraSubject, message.Subject);
            intent.PutExtra(Intent.ExtraText, message.Body);
            if (attachments.Count > 1)
                intent.PutParcelableArrayListExtra(Intent.ExtraStream, attachments);
            else if (attachments.Count == 1)
                intent.PutExtra(Intent.ExtraStream, attachments[0]);
            intent.SetFlags(ActivityFlags.NewTask);
            if (attachments.Count > 0)
                intent.AddFlags(ActivityFlags.GrantReadUriPermission);
            Application.Context.StartActivity(intent);
            return Task.CompletedTask;
        }
    }

    public class EmailMessage
    {
        public string Subject { get; set; }

        public string Body { get; set; }

        public List<string> To { get; set; } = new List<string>();

        public List<EmailAttachment> Attachments { get; set; } = new List<EmailAttachment>();
    }

    public class EmailAttachment
    {
        public EmailAttachment(string fullPath)
        {
            FullPath = fullPath;
        }

        public string FullPath { get; }
    }
}
