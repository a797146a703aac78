/*
 * Price data for a single order window, filled in by DoCopy or through the public setters.
 */
namespace Ralranor.App.PeldaVia.Models
{
    public class CiboTicketPriceOrderWindow
    {
        /// <summary>
        /// Public and empty, so an object initializer can also build an instance, leaving unset
        /// properties at 0 or null.
        /// </summary>
        public CiboTicketPriceOrderWindow() { }

        /// <summary>
        /// Copies thirteen positional arguments one to one into the properties. Their order differs
        /// from the property declarations, and eight are doubles and three are longs. Swapping two
        /// arguments of the same type therefore compiles and silently mixes up values; named
        /// arguments avoid that.
        /// </summary>
        public static CiboTicketPriceOrderWindow DoCopy(
            long duration, long trips, double price, string priceLevel, double priceLevelCap, double cap, 
            double accumulative, long owID, string owStart, double priceGuarantee, double discountLevel, 
            double priceReduction, double pricePRReduction
        )
        {
            return new CiboTicketPriceOrderWindow()
            {
                Duration = duration,
                Trips = trips,
                Price = price,
                PriceLevel = priceLevel,
                PriceLevelCap = priceLevelCap,
                Cap = cap,
                Accumulative = accumulative,
                OwID = owID,
                OwStart = owStart,
                PriceGuarantee = priceGuarantee,
                DiscountLevel = discountLevel,
                PriceReduction = priceReduction,
                PricePRReduction = pricePRReduction
            };
        }

        public double DiscountLevel { get; set; }

        public double Price { get; set; }

        public double PriceGuarantee { get; set; }

        public double PriceLevelCap { get; set; }

        public double PricePRReduction { get; set; }

        public double PriceReduction { get; set; }

        public double Cap { get; set; }

        public double Accumulative { get; set; }

        public string PriceLevel { get; set; }

        public string OwStart { get; set; }

        public long Duration { get; set; }

        public long OwID { get; set; }

        public long Trips { get; set; }
    }
}
