/*
 * Caches the feature flags returned by the web API's information endpoint. The flags are fetched
 * again when the cache is older than two minutes of server time, or when the API's target system
 * changes. Before any successful fetch, callers get an empty list instead of null.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Common.Utilities
{
    public class WebApiFeatureFlagsHelper : IWebApiFeatureFlagsHelper
    {
        public const string AppleWallet = "AppleWallet";
        public const string AmazonPay = "AmazonPay";
        public const string PayPal = "PayPal";
        public const string GoogleWallet = "GoogleWallet";
        public const string ChatTool = "Chat";

        private readonly IVasWebApi _webApi;
        private readonly ITimeService _timeService;
        private DateTime _lastRequestedFeatureFlagsDate;
        /// <summary>
        /// Two minutes, measured against the time service's server time.
        /// </summary>
        private TimeSpan _requestTimeSpan = new TimeSpan(0, 2, 0);
        private TargetSystem? _lastBackgroundSystem;
        private IEnumerable<string> _webApiFeatureFlags;

        public WebApiFeatureFlagsHelper(IVasWebApi webApi, ITimeService timeService)
        {
            _webApi = webApi;
            _timeService = timeService;
            _lastRequestedFeatureFlagsDate = DateTime.MinValue;
            _webApiFeatureFlags = null;
        }

        public async Task<IEnumerable<string>> GetWebApiFeatureFlags(int? timeout = default)
        {
            // Fetches when nothing is cached, when the target system differs from the one the
            // cache came from, when no fetch has succeeded yet, or when the last success plus two
            // minutes is before the current server time. For example, flags fetched at 10:00:00
            // are served from the cache until just after 10:02:00.
            if ((_webApiFeatureFlags == null) ||
                _webApi.Environment.TargetSystem != _lastBackgroundSystem ||
                _lastRequestedFeatureFlagsDate == DateTime.MinValue ||
                _lastRequestedFeatureFlagsDate.Add(_requestTimeSpan) < _timeService.CurrentServerTime
            )
            {
                var cts = CancellationToken.None;
                if (timeout.HasValue)
                {
                    // The timeout is in milliseconds, as the CancellationTokenSource(int)
                    // constructor expects.
                    var closeCts = new CancellationTokenSource(timeout.Value);
                    cts = closeCts.Token;
                }

                var result = await _webApi.InformationApi.FeatureFlags(cts);

                // On failure the previous flags and timestamp stay in place, so the next call
                // tries again.
                if (result.Success)
                {
                    _webApiFeatureFlags = result.Content.FeatureFlags;
                    _lastRequestedFeatureFlagsDate = _timeService.CurrentServerTime;
                    _lastBackgroundSystem = _webApi.Environment.TargetSystem;
                }
            }

            return _webApiFeatureFlags ?? new List<string>();
        }
    }
}
