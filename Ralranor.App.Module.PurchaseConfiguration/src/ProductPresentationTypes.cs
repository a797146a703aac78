namespace Ralranor.App.Module.PurchaseConfiguration
{
    /// <summary>
    /// How a product presentation group is filled; static groups list fixed product groups.
    /// </summary>
    public enum ProductPresentationGroupType
    {
        @static,
        Item1, Item3, Item4, Item5, Item6,
        // Names the app (007, brands) gives its presentation groups.
        AddOns, BundleTicket, CiBo, CompareTickets, Default, Express_Ticket_Group, Feed, GroupedProductList, LASTCHECKIN, LastUsed, OnceTickets, Passes, PassesRegional, ProductGroupType, Product_one_by_row, RELATIONALSEARCH, RecentTicket, ReturnTrip,
        // The wallet's remaining rides are the bundle tickets' group (007 GroupModelWithSubGroups fills a BUNDLETICKET group, which BundleTicketViewModel shows);
        // its rows are the bought products whose markers and subtitles 007 ProductGroupTypeModel builds for Produkt.
        BUNDLETICKET = BundleTicket, MyRemainingTicketBundlePresentationGroup = BundleTicket, Produkt = BundleTicket, DefaultProductPresentationGroup = Default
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
