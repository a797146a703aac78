namespace Ralranor.App.Common.ProductPresentation.ProductParameter
{
    /// <summary>
    /// Which entity stays fixed for a multi-trip product: the product, its price level or its
    /// relation.
    /// </summary>
    public enum MultiTripFixedEntity
    {
        Product,
        PriceLevel,
        Relation,
        // Below every entity: nothing is fixed (BundleTicketService compares against it).
        Ign = -1
    }
}
