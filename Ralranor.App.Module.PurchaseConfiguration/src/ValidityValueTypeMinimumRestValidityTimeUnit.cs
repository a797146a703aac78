/*
 * Time unit of a minimum rest validity; day is its only value.
 */
namespace Ralranor.App.Module.PurchaseConfiguration
{
    public enum ValidityValueTypeMinimumRestValidityTimeUnit
    {
        day
    }
}
