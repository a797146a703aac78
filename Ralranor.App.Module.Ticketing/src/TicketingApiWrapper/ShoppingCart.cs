/*
 * Cart of items together with a success URL and a fail URL.
 */
namespace TicketingApiWrapper
{
    public class ShoppingCart
    {
        public ShoppingCartItem[] Items { get; set; }
        public string SuccessUrl { get; set; }
        public string FailUrl { get; set; }
    }
}
