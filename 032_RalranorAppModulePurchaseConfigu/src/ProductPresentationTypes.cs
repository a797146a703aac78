namespace Ralranor.App.Module.PurchaseConfiguration
{
    /// <summary>
    /// How a product presentation group is filled; static groups list fixed product groups.
    /// </summary>
    public enum ProductPresentationGroupType
    {
        @static,
        Item1, Item3, Item4, Item5, Item6
    }

    /// <summary>
    /// One product group a presentation group shows.
    /// </summary>
    public partial class ProductPresentationGroupProductGroupRef
    {
    }

    /// <summary>
    /// One tariff of the product presentation.
    /// </summary>
    public partial class ProductPresentationTariff
    {
    }

    public enum ProductPresentationLanguage
    {
        de,
        en
    }

    public enum ProductPresentationAppOS
    {
        Android,
        iOS
    }
}
