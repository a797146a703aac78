/*
 * Filtered product loading status: still loading, finished, or failed.
 */
namespace Ralranor.App.Common.ProductPresentation
{
    public enum FilteredProductsState
    {
        Loading,
        Finished,
        Error
    }
}
