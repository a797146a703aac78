using Ralranor.App.Core.Droid.Architecture;

namespace Ralranor.App.Common.Droid
{
    /// <summary>
    /// Base of the apps' launcher activities: the core launcher, which makes the head's app
    /// (a <see cref="AppVersion.CommonAppDroid"/>) and starts it from CompleteOnCreate.
    /// </summary>
    public abstract class CommonMainActivity : CoreMainActivity
    {
        protected CommonMainActivity(string logIdentifier, bool isDebug)
            : base(logIdentifier, isDebug)
        {
        }
    }
}
