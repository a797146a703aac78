using Ralranor.App.Module.Ticketing.NewProductParameter;
#pragma warning disable 1591

namespace TicketingApiWrapper
{
    /// <summary>
    /// One slot per parameter kind; unused kinds stay null.
    /// </summary>
    public class ProductParameters
    {
        public BirthDateParameter BirthDateParameter { get; set; }
        public DestinationStationParameter DestinationStationParameter { get; set; }
        /// <summary>
        /// Property names keep their type names unchanged.
        /// </summary>
        public GattungsParameter GattungsParameter { get; set; }
        public OffentitlementParameter OffentitlementParameter { get; set; }
        public PersonalizationDataParameter PersonalizationDataParameter { get; set; }
        public PriceLevelParameter PriceLevelParameter { get; set; }
        public ReductionParameter ReductionParameter { get; set; }
        public ReturnDateParameter ReturnDateParameter { get; set; }
        public ServiceClassParameter ServiceClassParameter { get; set; }
        public StartStationParameter StartStationParameter { get; set; }
        public TariffClassParameter TariffClassParameter { get; set; }
        public TravellerParameter TravellerParameter { get; set; }
        public TripDateParameter TripDateParameter { get; set; }
        public ValidityParameter ValidityParameter { get; set; }
        /// <summary>
        /// Currency the customer pays in, which can differ from the product's listed currency.
        /// </summary>
        public CurrencyForPayParameter CurrencyForPayParameter { get; set; }
    }
}
