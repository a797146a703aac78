namespace Ralranor.App.Core.Contracts
{
    using System.Threading.Tasks;

    /// <summary>
    /// Platform service to handle tracking authorization requests (e.g. to inform user about tracking)
    /// </summary>
    public interface IPlatformTrackingService
    {
        /// <summary>
        /// Method to request the authorization
        /// </summary>
        Task<TrackingAuthorizationStatus> RequestTrackingAuthorization();

		/// <summary>
		/// Method to check the current authorization status
		/// </summary>
		/// <returns><see cref="TrackingAuthorizationStatus"/></returns>
		TrackingAuthorizationStatus GetCurrentAuthorizationStatus();
	}
}
