using Ralranor.App.Common.Settings;

namespace Ralranor.App.Dordalio.Settings
{
    /// <summary>
    /// Replaces the obsolete flags of the same names on the common initialization config.
    /// </summary>
    public class DordalioFeatureFlags : FeatureFlags
    {
        /// <summary>
        /// Gets or sets a value indicating whether Cibo NRW is possible.
        /// </summary>
        public bool HasCiboNrw { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether check out is possible without online plausibility check.
        /// </summary>
        public bool HasCiboForceCheckOut { get; set; }
    }
}
