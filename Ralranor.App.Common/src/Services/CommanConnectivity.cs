/*
 * Exposes Xamarin.Essentials network access and connection profiles through the app's
 * IConnectivity interface, reading the static Connectivity class on every access.
 */
using Ralranor.App.Common.Services.Interfaces;
using Xamarin.Essentials;
using System.Collections.Generic;

namespace Ralranor.App.Common.Services
{
    public class CommanConnectivity : IConnectivity
    {
        public CommanConnectivity()
        {

        }

        public NetworkAccess NetworkAccess => Connectivity.NetworkAccess;

        public IEnumerable<ConnectionProfile> ConnectionProfiles => Connectivity.ConnectionProfiles;
    }
}
