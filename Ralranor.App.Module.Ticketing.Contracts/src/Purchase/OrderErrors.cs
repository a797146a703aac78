using System;

namespace Ralranor.App.Module.Ticketing.Contracts.Purchase
{
    /// <summary>
    /// Values 9 to 20 match ProductParameterType members and report which required parameter was
    /// missing.
    /// </summary>
    public enum OrderErrors
    {
        /// <summary>
        /// Success
        /// </summary>
        NoError = 0,

        //Product did not pass the validation
        ProductInvalid = 1,

        /// <summary>
        /// The ticket could not be created after the order.
        /// </summary>
        TicketCreationError = 2,

        /// <summary>
        /// The selected AccountPayMethod is not valid e.g. expired
        /// </summary>
        InvalidPayMethod = 3,

        /// <summary>
        /// Payment Error received from PSP (Payment Service Provider)
        /// </summary>
        PaymentError = 4,

        /// <summary>
        /// The ticket shop reported a failure.
        /// </summary>
        TicketShopError = 5,

        /// <summary>
        /// SafeBag problem: Pay method blocked. The customer must be informed to request an activation code from 'hotline'. If the customer repeats the input wrongly
        /// for the 3rd time (configurable) the payment method will be blocked.
        /// </summary>
        PayMethodBlocked = 6,

        /// <summary>
        /// SafeBag problem: Only mobile phone number customers are allowed to use credit card details
        /// </summary>
        CreditCardNotAuthorized = 7,

        /// <summary>
        /// Fallback for failures that match no listed cause.
        /// </summary>
        UnknownError = 8,

        /// <summary>
        /// Parameter missing
        /// </summary>
        TripDateParamMissing = 9,

        /// <summary>
        /// Parameter missing
        /// </summary>
        StartStationParamMissing = 10,

        /// <summary>
        /// Parameter missing
        /// </summary>
        DestinationStationParamMissing = 11,

        /// <summary>
        /// Parameter missing
        /// </summary>
        PriceLevelParamMissing = 12,

        /// <summary>
        /// Parameter missing
        /// </summary>
        TariffClassParamMissing = 13,

        /// <summary>
        /// Parameter missing
        /// </summary>
        ValidityParamMissing = 14,

        /// <summary>
        /// Parameter missing
        /// </summary>
        PersonalizationDataParamMissing = 15,

        /// <summary>
        /// Parameter missing
        /// </summary>
        TravellerNameParamMissing = 16,

        /// <summary>
        /// Parameter missing
        /// </summary>
        BirthDateParamMissing = 17,

        /// <summary>
        /// Parameter missing
        /// </summary>
        OffentitlementParamMissing = 18,

        /// <summary>
        /// Parameter missing
        /// </summary>
        GattungParamMissing = 19,

        /// <summary>
        /// Parameter missing
        /// </summary>
        ServiceClassParamMissing = 20,

        /// <summary>
        /// In purchase is used if the used idempotency_key is not valid
        /// </summary>
        InvalidIdempotencyKey = 21,

        /// <summary>
        /// Error occurs when db commit throw an exception
        /// </summary>
        InternalSaveOrderFailed = 22,

        /// <summary>
        /// Error occurs if the Tariffpoint for start station could not be resolved (inconsistency of db version, resource version and/or puchase mistake by the user on starting station field).
        /// </summary>
        StartStationTariffPointMissing =23,

        /// <summary>
        /// Error occurs if the Tariffpoint for end station could not be resolved (inconsistency of db version, resource version and/or puchase mistake by the user on the destination station field)
        /// </summary>
        DestinationStationTariffPointMissing = 24,

        /// <summary>
        /// If user purchases a product and there is no one in a cart.
        /// </summary>
        ShoppingCartItemEmpty = 25,

        /// <summary>
        /// If purchase was called with MissingIdempotency key=false but key was already used this error will occur.
        /// </summary>
        IdempotencyKeyNeverUsed = 26,

        /// <summary>
        /// if subsystems require us to wait for the next button, does never happen at this time
        /// </summary>
        PaymentVerificationRequired =27,

        /// <summary>
        /// Members marked obsolete raise a compiler warning where used.
        /// </summary>
        [Obsolete("not yet in use")]
        InvalidOrderNumber =28,

        /// <summary>
        /// If purchase was called with MissingIdempotency key=false but key is missing this error will occur.
        /// </summary>
        MissingIdempotencyKey = 29,
        ConfigurationError, InvalidPayId, NotAvailable, NotImplemented, PaymentDelayed, PaymentModulNotConfigured, ProductNotFound, ServerNotReachable, ValidationError,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        None = NoError, NoDestinationStationSelected = DestinationStationParamMissing, NoDestinationStationTpSelected = DestinationStationTariffPointMissing, NoGatungSelected = GattungParamMissing, NoPriceLevelSelected = PriceLevelParamMissing, NoServiceClassSelected = ServiceClassParamMissing, NoStartStationSelected = StartStationParamMissing, NoStartStationTpSelected = StartStationTariffPointMissing, NoTariffClassSelected = TariffClassParamMissing, NoValiditySelected = ValidityParamMissing, OrderErrorUnknown = UnknownError, InvalidPaymentDetails = 100, NoAZGVersionSelected, NoPassengerClassSelected, NoReductionCardSelected, NoReductionSelected, NoWhbmVersionSelected, OrderErrorOrderNotFound, ShoppingCartEmpty
    }
}
