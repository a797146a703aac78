/*
 * Always answers Platform.Android, so shared code can learn through IPlatformService which
 * platform it runs on.
 */
using Android.OS;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Core.Droid.Services
{
    /// <summary>
    /// <seealso cref="IPlatformService" />
    /// </summary>
    public class AndroidPlatformService : IPlatformService
    {
        public Platform GetPlatform()
        {
            return Platform.Android;
        }
    }
}
