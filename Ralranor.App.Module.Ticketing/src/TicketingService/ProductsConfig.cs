/*
 * Holds two settable product options, an advance-purchase limit in days and a bundle-ticket flag,
 * and has no logic.
 */
using System.Diagnostics.CodeAnalysis;
namespace Ralranor.App.Module.Ticketing.TicketingService
{
    [SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Global")]
    public class ProductsConfig
    {
        public int MaximumDaysInAdvancePurchase { get; set; }

        public bool HasBundleTickets { get; set; }
    }
}
