namespace Ralranor.App.Module.PurchaseConfiguration
{
    public enum ProductGroupTypeSpecialType
    {
        SpecialOffer
    }
}
