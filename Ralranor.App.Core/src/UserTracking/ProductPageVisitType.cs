namespace Ralranor.App.Core.UserTracking
{
    /// <summary>
    /// The types of a purchase visit.
    /// </summary>
    public enum ProductPageVisitType
    {
        /// <summary>
        /// Shopping cart page.
        /// </summary>
        ShoppingCartPage,
        /// <summary>
        /// Checkout proceed page.
        /// </summary>
        CheckoutProceedPage,
        /// <summary>
        /// Checkout complete (thank you) page.
        /// </summary>
        CheckoutCompletePage,
        /// <summary>
        /// Used for users return to App after external payment completion
        /// </summary>
        ReturnFromExternalPayment,
        Standard,
        Shortcut,
        Recent,
        BuyAgain,
        Favorite,
        Default,
        None,
        Tile,
        OnProductOverview,
        BuyAgainPage,
        Push,
        Search,
        RepeatPurchase
    }
}
