/*
 * Recomputes a stripes ticket asynchronously from its product group and product item, returning
 * the resulting ProductItem.
 */
using System.Threading.Tasks;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Module.PurchaseConfiguration;

namespace Ralranor.App.Common.SpecialTickets
{
    public interface IStripesTicketService
    {
        Task<ProductItem> ReEvaluateStripesTicket(ProductGroupType productGroupType, ProductItem productItem);
    }
}
