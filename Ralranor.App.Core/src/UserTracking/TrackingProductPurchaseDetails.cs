namespace Ralranor.App.Core.UserTracking
{
    using System.Collections.Generic;

    /// <summary>
    /// Product purchase details used to track at checkout
    /// </summary>
    public class TrackingProductPurchaseDetails
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public TrackingProductPurchaseDetails()
        {
            // Only Currency gets a default. Products stays null until set, so readers must handle
            // a null list. Each product also carries its own Currency, and nothing here keeps the
            // two in line.
            Currency = "EUR";
        }

        /// <summary>
        /// Products that where purchased
        /// </summary>
        /// <value>The products.</value>
        public List<SingleProductDetails> Products { get; set; }

        /// <summary>
        /// The currency of the transaction (default = EUR)
        /// </summary>
        /// <value>The currency of the transaction.</value>
        public string Currency { get; set; }

        /// <summary>
        /// The total amount of all products
        /// </summary>
        /// <value>The total amount.</value>
        public double TotalAmount { get; set; }

        /// <summary>
        /// The transaction ID
        /// </summary>
        /// <value>The transaction identifier.</value>
        public string TransactionId { get; set; }

        /// <summary>
        /// The paymethod used to buy the products (e.g. KLARNA)
        /// </summary>
        /// <value>The pay method.</value>
        public string PayMethod { get; set; }
    }
}
