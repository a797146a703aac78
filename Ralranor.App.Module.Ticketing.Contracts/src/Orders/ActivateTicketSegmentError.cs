namespace Ralranor.App.Module.Ticketing.Contracts.Orders
{
    /// <summary>
    /// AllSegmentsAlreadyActivated and WouldExceedMaximumAllowedSegments both come from the segment
    /// limit of the ticket.
    /// </summary>
    public enum ActivateTicketSegmentError
    {
        NoError = 0,
        TicketReferenceNotFound = 1,
        AllSegmentsAlreadyActivated = 2,
        WouldExceedMaximumAllowedSegments = 3,
        TicketReferenceOutdated = 4,
        InvalidParameterSet = 5,
        BackendTicketCreation = 6,
        InvalidOrderNumber = 7,
        InvalidSaleId = 8,
        InvalidTariffPointId = 9,
        /// <summary>
        /// Fallback for failures that match no listed cause.
        /// </summary>
        UnknownError = 10,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        InvalidOrderId = InvalidOrderNumber, InvalidEntitlementCollectionId = 100
    }
}
