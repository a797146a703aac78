namespace Ralranor.TravelEnquiry.Definitions
{
    /// <summary>
    /// ApplyOnStationIds = 0 is the default.
    /// </summary>
    public enum TariffDataTypeEnum
    {
        /// <summary>
        /// means, that the tariff result is based on one or multiple stops of the trip.  E.g. all apply identification fields are set with the given stop (stations) identifiers
        /// </summary>
        ApplyOnStationIds,

        /// <summary>
        /// means, that the tariff result is based on tariff relevant calculation fields of pricing units (Tarifentfernung, Tarifentfernungsstufe,...)
        /// </summary>
        ApplyOnTariffUnits
    }
}
