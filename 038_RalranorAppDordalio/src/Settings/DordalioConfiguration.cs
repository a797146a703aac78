using System.Collections.Generic;
using Ralranor.App.Common.Settings;

namespace Ralranor.App.Dordalio.Settings
{
    /// <summary>
    /// Adds nothing to the common settings except the app name supplied by the caller.
    /// </summary>
    public sealed class DordalioConfiguration : CommonConfiguration
    {
        public DordalioConfiguration(string appName)
        {
            this.AppName = appName;
        }

        public override string AppName { get; protected set; }

        protected override Dictionary<CommonConfigValues, object> OnInitialize()
        {
            return base.OnInitialize();
        }
    }
}
