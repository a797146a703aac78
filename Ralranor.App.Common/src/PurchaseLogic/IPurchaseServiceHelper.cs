/*
 * Declares DoPurchase with the same shape as IPurchaseService.Purchase: PurchaseParameters in and
 * a PurchaseResult out, asynchronously.
 */
using Ralranor.App.Common.PurchaseLogic.Models;
using Ralranor.App.Core.Architecture;

using System.Threading.Tasks;

namespace Ralranor.App.Common.PurchaseLogic
{
    public interface IPurchaseServiceHelper
    {
        Task<PurchaseResult> DoPurchase(PurchaseParameters purchaseParameters);
    }
}
