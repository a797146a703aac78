/*
 * Immutable pairing of a product description with its decimal price, both fixed at construction
 * and exposed through get-only properties.
 */
namespace Ralranor.App.Module.Payment
{
    public class GuestCheckOutProductInfo
    {
        public GuestCheckOutProductInfo(string description, decimal price)
        {
            Description = description;
            Price = price;

        }

        public string Description { get; }
        public decimal Price { get; }
    }


    
}
