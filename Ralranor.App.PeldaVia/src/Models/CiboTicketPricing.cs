/*
 * Pricing data for a ticket together with a list of per-order-window price entries, built by
 * DoCopy or through the public setters.
 */
using System.Collections.Generic;

namespace Ralranor.App.PeldaVia.Models
{
    public class CiboTicketPricing
    {
        /// <summary>
        /// Public and empty, so an object initializer can set only some properties and leave the
        /// rest at 0 or null.
        /// </summary>
        public CiboTicketPricing() { }

        /// <summary>
        /// Copies nineteen positional arguments one to one into the properties. Thirteen are
        /// doubles, three are longs and one is an int, so swapping two arguments of the same type
        /// compiles and silently mixes up values. Named arguments avoid that mistake.
        /// </summary>
        public static CiboTicketPricing DoCopy(
            double fixPrice, double demandRate, string priceLevel, double price, double travelKilometer, 
            double kilometer, double kilometerRounded, double kilometerAccumulated, double distancePrice, 
            List<CiboTicketPriceOrderWindow> priceOrderWindow, double costFirst, long numberFirst, double costBike, 
            long numberBike, double costChild, long numberChild, double additionalPrice, int priceCalculationType, 
            double prFixPriceDiscount
        )
        {
            return new CiboTicketPricing()
            {
                FixPrice = fixPrice,
                DemandRate = demandRate,
                PriceLevel = priceLevel,
                Price = price,
                TravelKilometer = travelKilometer,
                Kilometer = kilometer,
                KilometerRounded = kilometerRounded,
                KilometerAccumulated = kilometerAccumulated,
                DistancePrice = distancePrice,
                PriceOrderWindow = priceOrderWindow,
                CostFirst = costFirst,
                NumberFirst = numberFirst,
                CostBike = costBike,
                NumberBike = numberBike,
                CostChild = costChild,
                NumberChild = numberChild,
                AdditionalPrice = additionalPrice,
                PriceCalculationType = priceCalculationType,
                PrFixPriceDiscount = prFixPriceDiscount
            };
        }

        public double CostBike { get; set; }

        public double CostChild { get; set; }

        public double CostFirst { get; set; }

        public double DemandRate { get; set; }

        public double DistancePrice { get; set; }

        public double FixPrice { get; set; }

        public double Kilometer { get; set; }

        public double KilometerRounded { get; set; }

        public long NumberBike { get; set; }

        public long NumberChild { get; set; }

        public long NumberFirst { get; set; }

        public double PrFixPriceDiscount { get; set; }

        public double Price { get; set; }

        public int PriceCalculationType { get; set; }

        public string PriceLevel { get; set; }

        /// <summary>
        /// Holds the caller's list object itself, not a copy, so later changes to that list show up
        /// here and the reverse. It is null if the caller passes null.
        /// </summary>
        public List<CiboTicketPriceOrderWindow> PriceOrderWindow { get; set; }

        public double KilometerAccumulated { get; set; }
        public double AdditionalPrice { get; set; }
        public double TravelKilometer { get; set; }
    }
}
