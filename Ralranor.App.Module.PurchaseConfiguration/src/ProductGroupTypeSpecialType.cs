/*
 * The special kinds a product group can take, numbered 0 (SpecialOffer) to 5 (Subscriptions).
 */
namespace Ralranor.App.Module.PurchaseConfiguration
{
    public enum ProductGroupTypeSpecialType
    {
        SpecialOffer,
        AboLight,
        Concessions,
        ExternalApp,
        Relational,
        Subscriptions
    }
}
