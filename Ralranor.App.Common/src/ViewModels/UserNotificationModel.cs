/*
 * Turns an optional customer notification into bindable display fields, with one state per
 * notification or per absence of one. Update can be called again at any time to replace all five
 * values together.
 */
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.VasWebApi.Models.Information;
using System;

namespace Ralranor.App.Common.ViewModels
{
    public class UserNotificationModel : MonitoredObject
    {
        public VisibilityState Visibility
        {
            get => Get<VisibilityState>(nameof(Visibility));
            set => Set(value, nameof(Visibility));
        }

        public VisibilityState WebLinkButtonVisibility
        {
            get => Get<VisibilityState>(nameof(WebLinkButtonVisibility));
            set => Set(value, nameof(WebLinkButtonVisibility));
        }

        public string Title
        {
            get => Get<string>(nameof(Title));
            set => Set(value, nameof(Title));
        }

        public string Text
        {
            get => Get<string>(nameof(Text));
            set => Set(value, nameof(Text));
        }

        public string Link
        {
            get => Get<string>(nameof(Link));
            set => Set(value, nameof(Link));
        }

        /// <summary>
        /// Passing no notification produces a hidden, empty model.
        /// </summary>
        public UserNotificationModel(ICustomerNotification notification = null)
        {
            Update(notification);
        }

        public void Update(ICustomerNotification notification)
        {
            // Null notifications and null fields both fall back to empty strings, so Title, Text
            // and Link are never null after Update.
            Title = notification?.TextTitle ?? "";
            // The literal two-character sequence backslash-n is turned into a real line break. For
            // example, "Line1\nLine2" shows as two lines.
            Text = notification?.TextContent?.Replace(@"\n", Environment.NewLine) ?? "";
            // The link description is preferred over the raw link, and the raw link is used only
            // when no description is given.
            Link = notification?.WeblinkDescription ?? notification?.Weblink ?? "";
            // The web link button is shown only when IsShowWeblink is exactly true, so a null flag
            // keeps it collapsed.
            WebLinkButtonVisibility = notification?.IsShowWeblink == true ? VisibilityState.Visible : VisibilityState.Collapsed;
            Visibility = notification != null ? VisibilityState.Visible : VisibilityState.Collapsed;
        }
    }
}
