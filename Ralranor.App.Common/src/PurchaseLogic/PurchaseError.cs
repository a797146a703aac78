namespace Ralranor.App.Common.PurchaseLogic
{
    /// <summary>
    /// Outcome of a purchase; NoError is the default value and means success.
    /// </summary>
    public enum PurchaseError
    {
        NoError,
        NoInternetConnection,
        UnknownError,
        TimeOut,
        PrePurchaseInfoNotAccepted,
        ProductNotAvailable,
        ProductAlreadyBought,
        BundleTicketAlreadyBought,
        CreateTicketFailed,
        PendingTransactionFound,
        BadInternetConnection,
        /// <summary>
        /// Differs from BadInternetConnection: the purchase may be retried despite the poor
        /// connection.
        /// </summary>
        RetryWithBadInternetConnection,
        ConnectionLoss,
        PayMethodBlocked,
        /// <summary>
        /// A second purchase of the same ticket within the configured time span was refused.
        /// </summary>
        DoubleTicketPurchaseInSpecifiedSpan,
        CreditCardNotAuthorized,
        StationNotFound,
        StripesChargingProductNotBuyable,
        // The Cibo purchase of the Dordalio brand retries once on a reservation that expired before it was paid.
        RESERVATION_EXPIRATION_IN_PAST
    }
}
