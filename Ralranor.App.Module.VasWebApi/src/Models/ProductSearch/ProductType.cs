/*
 * Product kinds 0 to 3, with Unknown set apart at 99.
 */
namespace Ralranor.App.Module.VasWebApi.Models.ProductSearch
{
    public enum ProductType
    {
        Flat = 0,
        Relation = 1,
        Ticket = 2,
        PublicTransit = 3,
        Unknown = 99
    }
}
