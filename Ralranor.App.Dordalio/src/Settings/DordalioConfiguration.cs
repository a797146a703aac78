using System.Collections.Generic;
using Ralranor.App.Common.Settings;

namespace Ralranor.App.Dordalio.Settings
{
    /// <summary>
    /// Adds to the common settings the app name supplied by the caller and the key under which
    /// the start command stores whether the Cibo onboarding was shown.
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
            var values = base.OnInitialize();
            values[CommonConfigValues.CIBO_ONBOARDING_IS_USED] = "CiboOnboardingIsUsed";
            return values;
        }
    }
}
