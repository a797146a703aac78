/*
 * Holds the outcome of a best-price calculation: the optimized tickets, the tickets left as they
 * were, a result code and two price totals. The parameterless constructor is internal, so DoCopy
 * is the public way to build one. DoCopy stores the given lists by reference, so later changes to
 * those lists show through.
 */
using System.Collections.Generic;

namespace Ralranor.App.PeldaVia.Models
{
    public class CiboBestPriceResult
    {
        public List<CiboBestPriceResultOptimizedTicket> OptimizedTickets { get; set; }

        /// <summary>
        /// Tickets that were not optimized reuse the replaced-ticket shape, which carries only an
        /// id and a price.
        /// </summary>
        public List<CiboBestPriceResultReplacedTicket> NotOptimizedTickets { get; set; }

        public int Code { get; set; }

        public double TotalPriceCalculatedTicket { get; set; }

        public double TotalPriceReduction { get; set; }

        internal CiboBestPriceResult() { }

        public static CiboBestPriceResult DoCopy(int code, double totalPriceReduction, double totalPriceCalculatedTicket, List<CiboBestPriceResultOptimizedTicket> optimizedTickets, List<CiboBestPriceResultReplacedTicket> notOptimizedTickets)
        {
            return new CiboBestPriceResult()
            {
                Code = code,
                TotalPriceReduction = totalPriceReduction,
                TotalPriceCalculatedTicket = totalPriceCalculatedTicket,
                OptimizedTickets = optimizedTickets,
                NotOptimizedTickets = notOptimizedTickets
            };
        }
    }
}
