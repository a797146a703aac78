/*
 * Holds plain settable notification settings, namely a title, a message format string, and flags
 * for vibration and sound, with no logic of its own.
 */
using Ralranor.App.Core.Contracts;
using Ralranor.App.UITest.Shared;

namespace Ralranor.App.Common.Enquiry.Services
{
    public class BaseSubscriptionNotificationResources
    {
        public string Title { get; set; }
        public string MessageFormat { get; set; }
        public bool VibrationEnabled { get; set; }
        public bool PlaySound { get; set; }
    }
}
