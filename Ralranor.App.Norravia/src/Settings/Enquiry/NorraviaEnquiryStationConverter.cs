/*
 * Looks up a ticketing station for a raw link id. It fetches the station cache from the app's
 * services, converts the id with ConvertId to StationCacheIdentLength digits (7 by default), and
 * queries the cache by that id.
 */
using System.Threading.Tasks;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Module.Ticketing.Stations;

namespace Ralranor.App.Norravia.Settings.Enquiry
{
    public static class NorraviaEnquiryStationConverter
    {
        public static async Task<Station> GetStationFromTravelPoint(ICoreApp coreApp, string id)
        {
            var stationCache = coreApp.GetService<IStationCache>();
            // Returns null when the id is blank, no cache is registered, or ConvertId rejects the
            // id.
            if (!string.IsNullOrWhiteSpace(id) && stationCache != null)
            {
                var converted = NorraviaEnquiryDeepLinkService.ConvertId(id, NorraviaEnquiryDeepLinkService.StationCacheIdentLength);
                if (!string.IsNullOrWhiteSpace(converted))
                {
                    return await stationCache.GetStationById(converted);
                }
            }
            return null;
        }
    }
}
