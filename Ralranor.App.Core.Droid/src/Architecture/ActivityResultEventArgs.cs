/*
 * Carries the outcome of an Android activity result (the request code that started it, the result
 * code and the returned Intent) as read-only properties.
 */
using Android.App;
using Android.Content;
using Android.Runtime;

namespace Ralranor.App.Core.Droid.Architecture
{
    public class ActivityResultEventArgs
    {
        public ActivityResultEventArgs(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            RequestCode = requestCode;
            ResultCode = resultCode;
            Data = data;
        }

        public int RequestCode { get; }

        public Result ResultCode { get; }

        public Intent Data { get; }
    }
}
