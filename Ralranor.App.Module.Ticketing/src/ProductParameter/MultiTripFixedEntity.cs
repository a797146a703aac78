/*
 * This is the type of ProductItem.BundleTicketFixedEntity, which Equals compares and GetHashCode
 * hashes.
 */
namespace Ralranor.App.Module.Ticketing.ProductParameter
{
    public enum MultiTripFixedEntity
    {
        Product,
        PriceLevel,
        Relation
    }
}
