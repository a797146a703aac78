/*
 * String names for three analytics events: errors, generic custom event tracking and screen views.
 */
namespace Ralranor.App.Module.FirebaseBase
{
    public static class FirebaseCustomEvents
    {
        public const string Errors = "fehler";
        public const string CustomEventTracking = "customEventTracking";
        public const string ScreenViewEvent = "screenView";
    }
}
