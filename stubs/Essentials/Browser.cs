// Stand-in for Xamarin.Essentials' Browser (over the Android host stand-in; see README "Stand-ins").
using System.Threading.Tasks;
using Android.App;
using Android.Content;

namespace Xamarin.Essentials
{
    /// <summary>Hands the address to Android as a view intent, as the platform's browser launch does.</summary>
    public static class Browser
    {
        public static Task OpenAsync(string uri)
        {
            var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(uri));
            intent.SetFlags(ActivityFlags.NewTask);
            Application.Context.StartActivity(intent);
            return Task.CompletedTask;
        }
    }
}
