/*
 * One cart entry, holding only the Product being bought.
 */
namespace TicketingApiWrapper
{
    public class ShoppingCartItem
    {
        public Product Product { get; set; }
    }
}
