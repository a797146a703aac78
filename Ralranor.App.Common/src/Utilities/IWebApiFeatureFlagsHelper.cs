/*
 * Fetches Web API feature flag names asynchronously; the timeout parameter is optional and
 * nullable.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ralranor.App.Common.Utilities
{
    public interface IWebApiFeatureFlagsHelper
    {
        Task<IEnumerable<string>> GetWebApiFeatureFlags(int? timeout = null);
    }
}
