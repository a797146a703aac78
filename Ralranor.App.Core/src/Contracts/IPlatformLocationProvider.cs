namespace Ralranor.App.Core.Contracts
{
    using System.Threading.Tasks;

    /// <summary>
    /// Platform side of the location provider: GPS status and the device location.
    /// </summary>
    public interface IPlatformLocationProvider
    {
        bool IsPreciseLocation { get; }

        Task<bool> GetGpsStatus();

        Task<ILocation> GetUserLocationAsync(RequestState state, bool useHighestAccuracy = false);
    }
}
