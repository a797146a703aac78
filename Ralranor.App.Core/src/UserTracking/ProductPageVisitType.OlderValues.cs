/*
 * Kinds of product-page visit, with Standard as the default zero value.
 */
namespace Ralranor.App.Core.UserTracking
{
    public enum ProductPageVisitType
    {
        Standard,
        Shortcut,
        Recent,
        BuyAgain,
        Favorite
    }
}
