namespace Ralranor.App.Core.UserTracking
{
    /// <summary>
    /// Single product details to track a single purchased product
    /// </summary>
    public class SingleProductDetails
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SingleProductDetails()
        {
            // These defaults apply only at construction. A caller can overwrite them, and setting
            // null keeps null rather than restoring "EUR" or "ticket".
            Currency = "EUR";
            // The other members get no default: ItemId and ItemName stay null, Price stays 0 and
            // Type stays null, meaning no visit type.
            ItemCategory = "ticket";
        }

        /// <summary>
        /// The currency of the transaction (default = EUR)
        /// </summary>
        /// <value>The currency of the transaction</value>
        public string Currency { get; set; }

        /// <summary>
        /// The category of the purchased product (default = ticket)
        /// </summary>
        /// <value>The category of the purchased product</value>
        public string ItemCategory { get; set; }

        /// <summary>
        /// The id of the purchased product
        /// </summary>
        /// <value>The id of the purchased product</value>
        public string ItemId { get; set; }

        /// <summary>
        /// The name of the purchased product
        /// </summary>
        /// <value>The name of the purchased product</value>
        public string ItemName { get; set; }

        /// <summary>
        /// The price of the purchased product
        /// </summary>
        /// <value>The price of the purchased product</value>
        public double Price { get; set; }

        /// <summary>
        /// The type of the purchase visit (shopping cart, checkout processing or checkout complete page).
        /// </summary>
        /// <value>The type of the purchase visit.</value>
        public ProductPageVisitType? Type { get; set; }
    }
}
