/*
 * Defines the product and sale shapes that pass through the web API. A Sale links a PricedProduct,
 * a tariff point relation, passengers and OnlineTicketDomainModel entries. A PricedProduct carries
 * a single Price, a Prices list, a Relation and waypoints. CommonLayoutData is the typed form of a
 * ticket's layout fields and can compare two instances property by property.
 * PriceProductResponseModel groups priced products under one external product ident and one
 * price-level ident.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.ProductSearchInfo;
using Ralranor.App.Module.VasWebApi.Models.Shop;

namespace Ralranor.App.Module.VasWebApi.Models.ProductSearch
{
    /// <summary>
    /// One sold product within an order, with its trip dates, pricing, issued tickets, passengers
    /// and refund links. Refund data is spread over two flags and three reference fields, and this
    /// class keeps no consistency between them.
    /// </summary>
    public class Sale
    {
        public string SaleIdentifier { get; set; }


        // In case of different departure dates for one product
        public uint? ShoppingCartPositionNumber { get; set; }

        /// <summary>
        /// Departure and DepartureReturnTrip are both nullable and set independently; a value in
        /// one says nothing about the other.
        /// </summary>
        public DateTime? Departure { get; set; }

        public DateTime? DepartureReturnTrip { get; set; }

        public PricedProduct Product { get; set; }

        public TariffPointRelationDomainModel TariffPointRelation { get; set; }

        /// <summary>
        /// The sale total is nullable, so an unknown amount stays distinct from zero; it is stored
        /// as given and is not computed from Product.Price.
        /// </summary>
        public decimal? TotalAmount { get; set; }

        /// <summary>
        /// Tickets issued for this sale; each one exposes its layout data both raw and as
        /// CommonLayoutData.
        /// </summary>
        public IEnumerable<OnlineTicketDomainModel> OnlineTickets { get; set; }

        public string ReceiptReferenceNumber { get; set; }

        public string RefundFor { get; set; }

        /// <summary>
        /// IsRefund and IsRefunded are separate flags that can be set independently, and both
        /// default to false.
        /// </summary>
        public bool IsRefund { get; set; }

        public bool IsRefunded { get; set; }

        public IEnumerable<PassengerModel> PassengerList { get; set; }
        /// <summary>
        /// Free-form key/value extras with no fixed keys in this model.
        /// </summary>
        public IDictionary<string, string> AdditionalInfo { get; set; }

        public DateTime? RedeemUntil { get; set; }
        public string RefundForSaleIdentifier { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value reads 0, whereas RefundForSaleIdentifier stays null.
        /// </summary>
        public long RefundForOrderNumber { get; set; }

        public string ReservationNumber { get; set; }
        public bool UseFirstTxIdentAtTicketCreation { get; set; }
        public int EntitlementsToActivate { get; set; }
    }

    /// <summary>
    /// One passenger entry on a sale: type, name, birth date, control medium data, optional
    /// salutation, sort and data collection type, and a Quantity count.
    /// </summary>
    public class PassengerModel
    {
        /// <summary>
        /// Json.NET uses the named converter whenever it reads or writes this enum.
        /// </summary>
        [JsonConverter(typeof(TolerantEnumConverter))]
        public PassengerTypeEnum PassengerType { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public DateTime? BirthDate { get; set; }

        /// <summary>
        /// Same converter, built with the extra string argument given in the attribute.
        /// </summary>
        [JsonConverter(typeof(TolerantEnumConverter), "Unbekannt")]
        public ControlMediumTypes ControlMediumType { get; set; }
        public string ControllMediumValue { get; set; }
        /// <summary>
        /// Salutation, SortOfPassenger and DataCollectionType are nullable and can be omitted,
        /// while PassengerType and ControlMediumType always hold an enum value.
        /// </summary>
        public Salutations? Salutation { get; set; }
        public int Quantity { get; set; }
        public SortOfPassengers? SortOfPassenger { get; set; }
        public DataCollectionTypes? DataCollectionType { get; set; }
    }

    /// <summary>
    /// Typed view of a ticket's layout fields. OnlineTicketDomainModel fills it from its string
    /// dictionary, and EntitlementHistoryEntry carries it directly. In that round trip a dictionary
    /// key fills the property whose name matches it, ignoring case. Keys with no matching property
    /// are ignored, and properties with no matching key keep their defaults.
    /// </summary>
    public class CommonLayoutData
    {
        // Common for all Tickets
        public string ProductId { get; set; }
        public string ProductName { get; set; }
        public string TicketId { get; set; }
        /// <summary>
        /// Price, ProportionOfPrice, Vat and TicketLayoutType are ints, so a non-numeric layout
        /// value for them is dropped by the lenient deserialization and leaves 0.
        /// </summary>
        public int Price { get; set; }
        public string CurrencyCode { get; set; }
        /// <summary>
        /// The date fields are nullable, so an absent or unparseable layout value leaves null
        /// rather than DateTime.MinValue.
        /// </summary>
        public DateTime? ValidFrom { get; set; }
        public DateTime? ValidTo { get; set; }
        public DateTime? CreatedOn { get; set; }
        public DateTime? PurchaseDate { get; set; }
        public string Pv { get; set; }
        public string ContractPrice { get; set; }
        public string UseDifferentPvLogo { get; set; }
        public string PriceLevelTag { get; set; }
        public string FirstStopName { get; set; }
        public string TariffZoneName { get; set; }
        public string TariffClassName { get; set; }
        public string TariffClassTag { get; set; }
        public string TariffLevelTag { get; set; }
        public string DruckPreisstufe { get; set; }
        public DateTime? Geburtsdatum { get; set; }
        public int ProportionOfPrice { get; set; }
        public string IdentificationMedium { get; set; }
        public string IdentificationValue { get; set; }
        public string TravellerName { get; set; }
        public string TariffProductName { get; set; }
        public int Vat { get; set; }
        public string TicketTyp1 { get; set; }
        public string TravelOrigin { get; set; }
        public string TravelDestination { get; set; }
        public string Eav { get; set; }
        public int TicketLayoutType { get; set; }
        public string PriceLevel { get; set; }
        public string ViaText { get; set; }
        public string Sex { get; set; }
        public string FamilyName { get; set; }
        public string GivenName { get; set; }
        public string ProductLegalDesc { get; set; }
        public string CompanyName { get; set; }
        public string AccessZone { get; set; }
        public string ProductDescription { get; set; }
        public string ConnectionFrom { get; set; }
        public string ConnectionTo { get; set; }
        public string Traveller1GivenName { get; set; }
        public string Traveller1FamilyName { get; set; }
        public string Traveller2GivenName { get; set; }
        public string Traveller2FamilyName { get; set; }
        public string Traveller3GivenName { get; set; }
        public string Traveller3FamilyName { get; set; }
        public string Traveller4GivenName { get; set; }
        public string Traveller4FamilyName { get; set; }
        public string Traveller5GivenName { get; set; }
        public string Traveller5FamilyName { get; set; }
        public string RefundCondition { get; set; }
        public DateTime? ReturnTravelDate { get; set; }
        public string Terms { get; set; }
        public string CreditStockPrice { get; set; }

        // Exceptions
        public string CombinedText { get; set; }
        public string SpatialValidityText { get; set; }
        public string SpatialValidityShort { get; set; }
        public string Class { get; set; }
        public string ProductClass { get; set; }
        public string TariffZones { get; set; }
        public string MirrorText { get; set; }
        public string AntiForgeryText { get; set; }
        public DateTime? ReturnValidFrom { get; set; }
        public DateTime? ReturnValidTo { get; set; }
        public string TicketDisclaimerText { get; set; }
        public string EntitlementSection { get; set; }

        /// <summary>
        /// Compares every property with layoutData in declaration order and stops at the first
        /// difference. layoutData must not be null, because its members are read directly. This is
        /// an overload, not an override, and GetHashCode is not changed. Collections and calls
        /// through object therefore still compare by reference, and only direct calls on a
        /// CommonLayoutData reach this method.
        /// </summary>
        public bool Equals(CommonLayoutData layoutData)
        {
            // String properties use string.Equals, which is ordinal and case-sensitive and treats
            // two nulls as equal, so ProductName "A" and "a" are unequal. The two-argument Equals
            // calls resolve to object.Equals. In them Price is the int property, not the Price
            // class, and boxed ints compare by value. Nullable dates match when both are null, or
            // when both have the same ticks, whatever their Kind.
            return string.Equals(ProductId, layoutData.ProductId)
                   && string.Equals(ProductName, layoutData.ProductName)
                   && string.Equals(TicketId, layoutData.TicketId)
                   && Equals(Price, layoutData.Price)
                   && string.Equals(CurrencyCode, layoutData.CurrencyCode)
                   && Equals(ValidFrom, layoutData.ValidFrom)
                   && Equals(ValidTo, layoutData.ValidTo)
                   && Equals(CreatedOn, layoutData.CreatedOn)
                   && Equals(PurchaseDate, layoutData.PurchaseDate)
                   && string.Equals(Pv, layoutData.Pv)
                   && string.Equals(ContractPrice, layoutData.ContractPrice)
                   && string.Equals(UseDifferentPvLogo, layoutData.UseDifferentPvLogo)
                   && string.Equals(PriceLevelTag, layoutData.PriceLevelTag)
                   && string.Equals(FirstStopName, layoutData.FirstStopName)
                   && string.Equals(TariffZoneName, layoutData.TariffZoneName)
                   && string.Equals(TariffClassName, layoutData.TariffClassName)
                   && string.Equals(TariffClassTag, layoutData.TariffClassTag)
                   && string.Equals(TariffLevelTag, layoutData.TariffLevelTag)
                   && string.Equals(DruckPreisstufe, layoutData.DruckPreisstufe)
                   && Equals(Geburtsdatum, layoutData.Geburtsdatum)
                   && Equals(ProportionOfPrice, layoutData.ProportionOfPrice)
                   && string.Equals(IdentificationMedium, layoutData.IdentificationMedium)
                   && string.Equals(IdentificationValue, layoutData.IdentificationValue)
                   && string.Equals(TravellerName, layoutData.TravellerName)
                   && string.Equals(TariffProductName, layoutData.TariffProductName)
                   && Equals(Vat, layoutData.Vat)
                   && string.Equals(TicketTyp1, layoutData.TicketTyp1)
                   && string.Equals(TravelOrigin, layoutData.TravelOrigin)
                   && string.Equals(TravelDestination, layoutData.TravelDestination)
                   && string.Equals(Eav, layoutData.Eav)
                   && Equals(TicketLayoutType, layoutData.TicketLayoutType)
                   && string.Equals(PriceLevel, layoutData.PriceLevel)
                   && string.Equals(ViaText, layoutData.ViaText)
                   && string.Equals(Sex, layoutData.Sex)
                   && string.Equals(FamilyName, layoutData.FamilyName)
                   && string.Equals(GivenName, layoutData.GivenName)
                   && string.Equals(ProductLegalDesc, layoutData.ProductLegalDesc)
                   && string.Equals(CompanyName, layoutData.CompanyName)
                   && string.Equals(AccessZone, layoutData.AccessZone)
                   && string.Equals(ProductDescription, layoutData.ProductDescription)
                   && string.Equals(ConnectionFrom, layoutData.ConnectionFrom)
                   && string.Equals(ConnectionTo, layoutData.ConnectionTo)
                   && string.Equals(Traveller1GivenName, layoutData.Traveller1GivenName)
                   && string.Equals(Traveller1FamilyName, layoutData.Traveller1FamilyName)
                   && string.Equals(Traveller2GivenName, layoutData.Traveller2GivenName)
                   && string.Equals(Traveller2FamilyName, layoutData.Traveller2FamilyName)
                   && string.Equals(Traveller3GivenName, layoutData.Traveller3GivenName)
                   && string.Equals(Traveller3FamilyName, layoutData.Traveller3FamilyName)
                   && string.Equals(Traveller4GivenName, layoutData.Traveller4GivenName)
                   && string.Equals(Traveller4FamilyName, layoutData.Traveller4FamilyName)
                   && string.Equals(Traveller5GivenName, layoutData.Traveller5GivenName)
                   && string.Equals(Traveller5FamilyName, layoutData.Traveller5FamilyName)
                   && string.Equals(RefundCondition, layoutData.RefundCondition)
                   && Equals(ReturnTravelDate, layoutData.ReturnTravelDate)
                   && string.Equals(Terms, layoutData.Terms)
                   && string.Equals(CreditStockPrice, layoutData.CreditStockPrice)
                   && string.Equals(CombinedText, layoutData.CombinedText)
                   && string.Equals(SpatialValidityText, layoutData.SpatialValidityText)
                   && string.Equals(SpatialValidityShort, layoutData.SpatialValidityShort)
                   && string.Equals(Class, layoutData.Class)
                   && string.Equals(ProductClass, layoutData.ProductClass)
                   && string.Equals(TariffZones, layoutData.TariffZones)
                   && string.Equals(MirrorText, layoutData.MirrorText)
                   && string.Equals(AntiForgeryText, layoutData.AntiForgeryText)
                   && Equals(ReturnValidFrom, layoutData.ReturnValidFrom)
                   && Equals(ReturnValidTo, layoutData.ReturnValidTo)
                   && string.Equals(TicketDisclaimerText, layoutData.TicketDisclaimerText)
                   && string.Equals(EntitlementSection, layoutData.EntitlementSection);
        }
    }

    /// <summary>
    /// One price at a price level: a nullable Amount, the level's ident, name and print text, a
    /// nullable sales tax rate and a Currency. Currency is non-nullable, so it holds the enum's
    /// zero value when unset.
    /// </summary>
    public class Price
    {
        public decimal? Amount { get; set; }
        public string PriceLevelIdent { get; set; }
        public string PriceLevel { get; set; }
        public string PriceLevelPrint { get; set; }
        public int? SaleTaxRate { get; set; }
        public Currencies Currency { get; set; }
    }

    /// <summary>
    /// A product as priced by the API: idents, tariff metadata, a single Price, a Prices list, the
    /// Relation it applies to, and waypoints. The model does not tie Price to Prices, and nothing
    /// here derives HasDifferentPriceValidities from the list.
    /// </summary>
    public class PricedProduct
    {
        public string Ident { get; set; }
        public string IdentExternal { get; set; }
        public string Description { get; set; }
        [JsonProperty(ItemConverterType = typeof(TolerantEnumConverter))]
        public ProductType ProductType { get; set; }
        public string Pv { get; set; }
        /// <summary>
        /// Non-nullable, so an unset tariff version is DateTime.MinValue rather than null, unlike
        /// SaleHistoryEntry.TariffVersion.
        /// </summary>
        public DateTime Tariffversion { get; set; }
        public string ProductGroup { get; set; }
        public int? ProductCategory { get; set; }
        public int EntitlementQuantity { get; set; }
        public Price Price { get; set; }
        public Relation Relation { get; set; }
        public bool HasDifferentPriceValidities { get; set; }
        public uint KaProductNumber { get; set; }
        public string SortNumber { get; set; }
        public string ProductRequestId { get; set; }
        public int AmountOfStripes { get; set; }
        public IEnumerable<Price> Prices { get; set; }
        public IEnumerable<TravelEnquiryWaypoint> Waypoints { get; set; }
        public TravelEnquiryFsvWaypointTypes WaypointType { get; set; }
        /// <summary>
        /// Free-form string pairs passed along for external product creation; this model requires
        /// no particular keys.
        /// </summary>
        public IDictionary<string, string> ExternalProductCreationData { get; set; }
        public string SpatialValidityText { get; set; }
        public string SpatialValidityShort { get; set; }
    }

    /// <summary>
    /// Result for one external product ident and one price-level ident, holding the PricedProduct
    /// entries returned for that pair.
    /// </summary>
    public class PriceProductResponseModel
    {
        public string ProductIdentExternal { get; set; }
        public string PriceLevelIdentExternal { get; set; }
        public IEnumerable<PricedProduct> PricedProducts { get; set; }
    }
}
