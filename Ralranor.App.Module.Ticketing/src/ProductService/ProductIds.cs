/*
 * Groups six product identifier strings as public mutable fields with no behaviour or validation.
 */
namespace Ralranor.App.Module.Ticketing.ProductService
{
    public class ProductIds
    {
        public string GattungsId;

        public string PriceLevelId;

        public string ValidityId;

        public string TariffClassId;

        public string ServiceClassId;

        public string ReductionId;
    }
}
