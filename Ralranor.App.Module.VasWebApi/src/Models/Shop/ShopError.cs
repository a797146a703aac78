/*
 * Shop error codes in numbered blocks. Order creation and pricing start at 1, order listing is 19
 * to 21, invoice mail is 22 to 26, and download acknowledgement is 27 to 30. Entitlement and
 * ticket codes run from 31 to 52, and single codes sit at 99, 200, 300 and 400, followed by 500
 * and 501.
 */
namespace Ralranor.App.Module.VasWebApi.Models.Shop
{
    public enum ShopError
    {
        Unknown = 0,

        /// <summary>
        /// 4 and 5 are unused, so 3 jumps to 6.
        /// </summary>
        EmptyOrder = 1,
        ProductNotFound = 2,
        FoundPriceDoesNotMatch = 3,
        NumberOfProductsMissing = 6,
        TotalAmountMissing = 7,
        PaymentMissing = 8,
        SaleDepartureMissing = 9,
        SaleTotalAmountMissing = 10,
        SaleShoppingCartPositionNumber = 11,
        SaleProductMissing = 12,
        SaleProductValueMissing = 13,
        SaleProductPriceValueMissing = 14,
        SaleTariffPointStartMissing = 15,
        GetFsvTariffPointsError = 16,
        GetFilteredPricedProductsError = 17,
        InsertOrderDomainModelError = 18,

        /// <summary>
        /// This block holds the date range and listing failures for fetching orders.
        /// </summary>
        FromMissing = 19,
        UntilMissing = 20,
        GetOrdersError = 21,

        SendInvoiceRequestModelMissing = 22,
        OrderNumberNullOrZero = 23,
        NoOrderFound = 24,
        GetBillError = 25,
        SendInvoiceMailViaServiceError = 26,

        AcknowledgeDownloadRequestModelMissing = 27,
        ExternalTicketIdMissing = 28,
        ReceiptReferenceNumberMissing = 29,
        AcknowledgeTicketDownloadError = 30,

        CreateEntitlementRequestModelMissing = 31,
        DepartureDateTimeIsMissing = 32,

        /// <summary>
        /// These names also appear in PaymentErrors, where they are 4 to 6. Convert between the two
        /// enums by name, not by number.
        /// </summary>
        OnlineTicketMissing = 33,
        OnlineTicketControlValueMissing = 34,
        OnlineTicketTravellerDataMissing = 35,

        OrderStatusNotSubmitted = 36,
        SaleNotFound = 37,
        ErrorInCreateTicket = 38,
        GetMultipleOnlineTicketsFailed = 39,
        TariffPointStartMissing = 40,
        UseExistingSaleTariffPointStart = 41,
        OrdersRequestModelMissing = 42,
        SelectedTicketTypeMissing = 43,
        SaleDepartureInThePast = 44,

        OrdersWithActiveEntitlementsRequestModelMissing = 45,
        IdentsExternalMissing = 46,
        GetOrdersWithActiveEntitlements = 47,
        EntitlementAlreadyCreated = 48,
        AddOrderDomainModelError = 49,
        GetRelationProductPriceResults = 50,
        CreateTicketFailed = 51,
        RelationIsMissing = 52,

        /// <summary>
        /// This matches PaymentErrors.PayMethodTypeIsBlocked, which is also 99.
        /// </summary>
        PayMethodTypeIsBlocked = 99,

        InvalidSecurityCode = 200,

        TicketsAddedButPayAfterBookNotPossible = 300,

        InvalidOnlineTicketData = 400,

        // Codes the bundle ticket service (007 SpecialTickets) reads when entitlements are created.
        PurchaseBlocked = 500,
        /// <summary>
        /// The last value is explicit at 501, so nothing here takes an implicit number.
        /// </summary>
        PaxlstTimeNotMatched = 501
    }
}
