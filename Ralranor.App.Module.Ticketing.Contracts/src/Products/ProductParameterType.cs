namespace Ralranor.App.Module.Ticketing.Contracts.Products
{
    /// <summary>
    /// Order of members sets their numeric value, so add new members at the end only.
    /// </summary>
    public enum ProductParameterType
    {
        /// <summary>
        /// type: date input from user
        /// </summary>
        TripDate,

        /// <summary>
        /// type: tariff point Id -&gt; returns a station name
        /// </summary>
        StartStation,

        /// <summary>
        /// type: tariff point Id -> returns a station name
        /// </summary>
        DestinationStation,

        /// <summary>
        /// type: zone Id -> returns a price level name
        /// </summary>
        PriceLevel,

        /// <summary>
        /// type: class Id -> returns a ticket class name
        /// </summary>
        TariffClass,

        /// <summary>
        /// type: validity Id -> returns a validity Name
        /// </summary>
        Validity,

        /// <summary>
        /// type: string input from user
        /// </summary>
        PersonalizationData,

        /// <summary>
        /// type: string  input from user
        /// </summary>
        TravellerName,

        /// <summary>
        /// type: date input from user
        /// </summary>
        BirthDate,

        /// <summary>
        /// type: enum Offentitlement
        /// </summary>
        Offentitlement,

        /// <summary>
        /// type: enum Gattung
        /// </summary>
        Gattung,

        /// <summary>
        /// type: enum Service class
        /// </summary>
        ServiceClass,

        /// <summary>
        /// type: enum Reduction
        /// </summary>
        Reduction,

        /// <summary>
        /// type: date input from user
        /// </summary>
        ReturnDate,

        /// <summary>
        /// String, content: "EUR" needed for PCMP
        /// </summary>
        CurrencyForPay,

        TripDateParameter = TripDate, StartStationParameter = StartStation, DestinationStationParameter = DestinationStation,
        PriceLevelParameter = PriceLevel, TariffClassParameter = TariffClass, ValidityParameter = Validity,
        PersonalizationDataParameter = PersonalizationData, TravellerParameter = TravellerName, BirthDateParameter = BirthDate,
        OffentitlementParameter = Offentitlement, GattungsParameter = Gattung, ServiceClassParameter = ServiceClass,
        ReductionParameter = Reduction, ReturnDateParameter = ReturnDate, CashParameter = CurrencyForPay,
        Personalisation, Traveller,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        OffEntitlement = Offentitlement, AZGVersion = 100, PassengerClass, ReductionCard, ReductiondDisessentialised, TariffProduct, WhbmVersion
    }
}
