/*
 * Records the time of the last purchase, read from the server clock, together with the configured
 * blockade length in seconds. The class only stores these values and makes no comparison itself.
 */
using System;
using Ralranor.App.Core.Architecture;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Common.Utilities
{
    public class DuplexPurchaseHelperConfig
    {
        public int DuplexPurchaseBlockadeTimerInSeconds { get; set; }
    }

    public class DuplexPurchaseHelper
    {
        private readonly ICoreApp _coreApp;
        public DateTime LastTimeBought { get; private set; }
        /// <summary>
        /// The initializer value of 20 is always overwritten by the constructor, so a config value
        /// of 0 gives a blockade of 0.
        /// </summary>
        public int DuplexPurchaseBlockadeTimerInSeconds { get; } = 20;

        public DuplexPurchaseHelper(ICoreApp coreApp, DuplexPurchaseHelperConfig duplexPurchaseHelperConfig)
        {
            DuplexPurchaseBlockadeTimerInSeconds = duplexPurchaseHelperConfig.DuplexPurchaseBlockadeTimerInSeconds;
            // MinValue stands for "no purchase yet", so any later time counts as being after it.
            LastTimeBought = DateTime.MinValue;
            _coreApp = coreApp;
        }

        public void UpdateLastTimeBought()
        {
            // Server time is used, not the device clock.
            LastTimeBought = _coreApp.GetService<ITimeService>().CurrentServerTime;
        }
    }
}
