using System.Threading.Tasks;

namespace Ralranor.App.Module.TicketingApp.Strategy
{
    /// <summary>
    /// Handles refresh of products
    /// </summary>
    public interface IProductsReloader
    {
        /// <summary>
        /// Reload current product list
        /// </summary>
        Task Reload();
    }
}
