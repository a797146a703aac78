/*
 * A geofence given as a list of locations.
 */
using System.Collections.Generic;

namespace Ralranor.App.Module.Ticketing.Contracts.Tariff
{
    public interface IGeoFence
    {
        IList<ILocation> Fence { get;}
    }
}
