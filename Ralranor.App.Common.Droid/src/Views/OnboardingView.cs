using Android.App;
using Android.Content.PM;

namespace Ralranor.App.Common.Droid.Views
{
    /// <summary>
    /// The onboarding view
    /// </summary>
    [Activity(
        Theme = "@style/theme_activity_translucent", ConfigurationChanges = ConfigChanges.UiMode)]
    public class OnboardingView : PagingActivityView
    {
    }
}
