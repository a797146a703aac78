/*
 * Exposes the current network access state and active connection profiles, using
 * Xamarin.Essentials types.
 */
using System.Collections.Generic;
using Xamarin.Essentials;

namespace Ralranor.App.Common.Services.Interfaces
{
    public interface IConnectivity
    {
        NetworkAccess NetworkAccess { get; }
        IEnumerable<ConnectionProfile> ConnectionProfiles { get; }
    }
}
