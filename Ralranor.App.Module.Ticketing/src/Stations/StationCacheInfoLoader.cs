/*
 * Defers building the station cache info to a delegate supplied at construction; each Load call
 * invokes that delegate again, with no caching.
 */
using System;

namespace Ralranor.App.Module.Ticketing.Stations
{
    public class StationCacheInfoLoader : IStationCacheInfoLoader
    {
        private Func<IStationCacheInfo> _loader;

        public StationCacheInfoLoader(Func<IStationCacheInfo> loader)
        {
            _loader = loader;
        }

        public IStationCacheInfo Load()
        {
            return _loader.Invoke();
        }
    }
}
