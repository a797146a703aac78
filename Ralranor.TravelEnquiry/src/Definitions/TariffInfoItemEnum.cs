namespace Ralranor.TravelEnquiry.Definitions
{
    /// <summary>
    /// For us helpful and (in most cases) returned tarif items
    /// </summary>
    public enum TariffInfoItemEnum
    {
        /// <summary>
        /// Used as keys of TarifItemIdentificator in the client settings, which map each item to
        /// its backend identifier.
        /// </summary>
        StartId, //  starting stop/station id
        StartName, // starting address/poi/station name
        DestId, // destination stop/station id
        DestName, // destination address/poi/station name
        PvName // The name of the leg/tariffpriceinfo that delivered this information
    }
}
