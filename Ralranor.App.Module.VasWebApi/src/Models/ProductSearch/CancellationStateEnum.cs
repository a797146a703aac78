/*
 * Cancellation state of a product; the default 0 is NonCancelable.
 */
namespace Ralranor.App.Module.VasWebApi.Models.ProductSearch
{
    public enum CancellationStateEnum
    {
        NonCancelable = 0,
        Cancelable = 1,
        Canceled = 2        
    }
}
