namespace Ralranor.App.Module.VasWebApi.Models.ProductSearch
{
    /// <summary>
    /// Numbers are fixed; Unknown is 0.
    /// </summary>
    public enum TicketStatus
    {
        Unknown = 0,
        Created = 1,
        Acknowledged = 2,
        Requested = 3,
        Modified = 4,
        Revoked = 5,
        Deleted = 6,
        Blocked = 7,
        Pending = 8,
        Cancelled = 9,
        Refunded = 10,
        PaymentAgentMallCancelled = 11,
        // State the brand's wallet history (005) leaves out.
        Expired = 12,
        // Name the Dordalio ticket history (038) keeps out: a ticket whose issue is still pending.
        Delayed = Pending
    }
}
