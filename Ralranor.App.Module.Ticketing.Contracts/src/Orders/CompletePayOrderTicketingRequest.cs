namespace Ralranor.App.Module.Ticketing.Contracts.Orders
{
    /// <summary>
    /// This is the request object for the PayWithCreditCard request.
    /// </summary>
    public class CompletePayOrderTicketingRequest
    {
        public long OrderNumber { get; set; }

        public string PaymentId { get; set; }

        /// <summary>
        /// This is named like StartPayOrderTicketingResponse.PayId, which the payment start
        /// returns.
        /// </summary>
        public string PayId { get; set; }

        public string Cres { get; set; }
    }
}
