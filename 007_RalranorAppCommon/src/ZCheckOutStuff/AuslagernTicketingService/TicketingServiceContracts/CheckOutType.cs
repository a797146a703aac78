namespace Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingServiceContracts
{
    /// <summary>
    /// Checkout flow variants, one for each payment provider.
    /// </summary>
    public enum CheckOutType
    {
        Default,
        SecondDefault,
        PayPal,
        AmazonPay,
        ApplePay,
        GooglePay
    }
}
