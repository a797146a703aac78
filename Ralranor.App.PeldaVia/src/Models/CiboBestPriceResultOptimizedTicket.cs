/*
 * Describes one optimized ticket in a best-price result: its name, total price, price reduction
 * and the tickets it replaces. DoCopy fills all four properties and keeps the given
 * ReplacedTickets list by reference. Its parameter order differs from the property order, so check
 * positional arguments carefully.
 */
using System.Collections.Generic;

namespace Ralranor.App.PeldaVia.Models
{
    public class CiboBestPriceResultOptimizedTicket
    {
        public string OptimizedTicketName { get; set; }

        public double OptimizedTicketTotalPrice { get; set; }

        public double PriceReduction { get; set; }

        public List<CiboBestPriceResultReplacedTicket> ReplacedTickets { get; set; }

        internal CiboBestPriceResultOptimizedTicket() { }

        public static CiboBestPriceResultOptimizedTicket DoCopy(double priceReduction, List<CiboBestPriceResultReplacedTicket> replacedTickets,
            string optimizedTicketName, double optimizedTicketTotalPrice)
        {
            return new CiboBestPriceResultOptimizedTicket()
            {
                PriceReduction = priceReduction,
                ReplacedTickets = replacedTickets,
                OptimizedTicketName = optimizedTicketName,
                OptimizedTicketTotalPrice = optimizedTicketTotalPrice
            };
        }
    }
}
