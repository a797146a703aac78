namespace Ralranor.App.Module.VasWebApi.Models.LogPay
{
    /// <summary>
    /// No explicit values, so each number comes from the member's position starting at 0. Inserting
    /// or reordering members changes the numbers.
    /// </summary>
    public enum LogPayPayMethods
    {
        PostpayDirectDebit,
        PostpayCreditCard,
        PostpayPayPal,
        PrePay,
        PostpayAmazonPay,
        // Names the ticketing service (034 TicketingService/) uses; aliases share the value of the member they name.
        Sepa = PostpayDirectDebit
    }
}
