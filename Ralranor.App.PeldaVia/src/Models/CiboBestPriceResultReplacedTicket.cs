/*
 * Pairs a ticket id with its price for best-price results; DoCopy takes the id first, then the
 * price.
 */
namespace Ralranor.App.PeldaVia.Models
{
    public class CiboBestPriceResultReplacedTicket
    {
        public double Price { get; set; }

        public long Id { get; set; }

        internal CiboBestPriceResultReplacedTicket() { }

        public static CiboBestPriceResultReplacedTicket DoCopy(long id, double price)
        {
            return new CiboBestPriceResultReplacedTicket()
            {
                Id = id,
                Price = price
            };
        }
    }
}
