using Ralranor.App.Module.Ticketing.Contracts.Tariff;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace Ralranor.App.Module.Ticketing.TicketingService.Strategy.TariffPoints
{
    /// <summary>
    /// Tariff point search by name, location or ids. Each call returns the points together with a
    /// success flag, so an empty result can be told apart from a failed search.
    /// </summary>
    public interface ITariffPointsStrategy
    {
        /// <summary>
        /// Finds all tariff points based on the search term
        /// </summary>
        /// <param name="searchTerm">The term which length has to be larger than 2.</param>
        /// <param name="isTicketingApi">if <c>true</c> then zone informations are included</param>
        /// <returns>List of tariff points.</returns>
        Task<(IEnumerable<ITariffPoint> points, bool success)> FindTariffPoints(string searchTerm, ITariffPoint constraint = null, bool isTicketingApi = false, bool filterWithNonNumberZoneDescription = false);
        
        /// <summary>
        /// Finds the tariffPoints based on the location
        /// </summary>
        Task<(IEnumerable<ITariffPoint> points, bool success)> FindTariffPoints(ILocation location, ITariffPoint constraint = null);

        /// <summary>
        /// Finds a tariff point based on the ids.
        /// </summary>
        Task<(IEnumerable<ITariffPoint> points, bool success)> FindTariffPoints(IEnumerable<string> idents);
    }
}
