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
        GooglePay,
        // The Dordalio check-out: its kinds without a menu item of their own, then its guest and account kinds under their names.
        TicketingOnly, Vas, GuestWithApplePay, Anonymous = Default, Account = SecondDefault, Basic = SecondDefault,
        // The self-service check-out the Norravia Android head gives its own row.
        SelfService = 100
    }
}
