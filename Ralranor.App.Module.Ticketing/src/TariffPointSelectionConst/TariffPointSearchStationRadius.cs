namespace Ralranor.App.Module.Ticketing.TariffPointSelectionConst
{
    /// <summary>The tariffpoint search station radius.</summary>
    /// <remarks>The value is 811.</remarks>
    public class TariffPointSearchStationRadius
    {
        /// <summary>
        /// The search radius around the station or gps position to find tariffpoints within.
        /// </summary>
        public const int StationSearchRadius = 811;
    }
}
