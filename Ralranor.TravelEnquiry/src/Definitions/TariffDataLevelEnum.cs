namespace Ralranor.TravelEnquiry.Definitions
{
    /// <summary>
    /// ResultLevel, that is delivered by the TarifRechner. 
    /// </summary>
    public enum TariffDataLevelEnum
    {
        /// <summary>
        /// If chosen, one ore multiple tarifinformations items can be used. The precision of the delivered tarif information can be controlled with this value. For the time beeing relation (1) and stationIds(4) are supported.
        /// </summary>
        None = 0,

        /// <summary>
        /// In addition to TariffInfoItems, also the relation can be taken into account. Bit encoded tariff result level value:
        /// Bit 	Value 	Comment 	Field of TarifInfoItem
        ///  0 	    1 	    return general_relation id 	"LegDetail"."IndividualTariff4Leg"."Operator"."OperatorCode"
        /// </summary>
        Relations = 1,

        /// <summary>
        /// Value 2 sits at bit 1 between Relations (bit 0) and Stations (bit 2), so the levels can
        /// be combined bitwise, for example 1 | 4 = 5 for relations plus station ids. The type has
        /// no Flags attribute.
        /// </summary>
        PriceLevel = 2,

        /// <summary>
        /// Bit encoded tariff result level value:
        ///     Bit 	Value 	Comment 	Field of TarifInfoItem
        ///     2   	4 	    return stationIds
        /// </summary>
        Stations = 4,
    }
}
