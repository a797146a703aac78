namespace Ralranor.App.Core.Contracts
{
    using System.Threading.Tasks;
    using Ralranor.Api.Core.Contracts;

    /// <summary>
    /// Interface to request a location provider
    /// </summary>
    public interface ILocationProvider
    {
        /// <summary>
        /// Gets or sets if precice location is available on user's device.
        /// TRUE, if user has given precise location access (iOS 14 or higher)
        /// FALSE, if user has given access to just general locations (iOS 14 or higher)
        /// </summary>
        /// <value>The precise location, TRUE or FALSE</value>
        bool IsPreciseLocation { get; }

        /// <summary>
        /// Asynchronous check the status of the gps location
        /// Shows Alert, if permission denied, with possibility to change settings
        /// </summary>
        /// <returns>if more time needed for the request or not.</returns>
        Task<bool> GetGpsStatus();

        /// <summary>
        /// Asynchronous get the user actual location
        /// </summary>
        /// <param name="state">state.</param>
        /// <returns>user location.</returns>
        Task<ILocation> GetUserLocationAsync(RequestState state, bool useHighestAccuracy = false);
    }
}
