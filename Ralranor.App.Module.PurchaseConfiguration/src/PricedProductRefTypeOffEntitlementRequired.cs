namespace Ralranor.App.Module.PurchaseConfiguration
{
    /// <summary>
    /// Entitlement a product requires besides the ticket itself.
    /// </summary>
    public enum PricedProductRefTypeOffEntitlementRequired
    {
        TICKET,
        SocialPass,
        ApprenticeCard,
        ApprenticeTicket
    }
}
