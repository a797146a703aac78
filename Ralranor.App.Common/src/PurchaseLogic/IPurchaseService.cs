/*
 * A single async entry point that turns PurchaseParameters into a PurchaseResult.
 */
using Ralranor.App.Common.PurchaseLogic.Models;

using System.Threading.Tasks;

namespace Ralranor.App.Common.PurchaseLogic
{
    public interface IPurchaseService
    {
        Task<PurchaseResult> Purchase(PurchaseParameters purchaseParameters);
    }
}
