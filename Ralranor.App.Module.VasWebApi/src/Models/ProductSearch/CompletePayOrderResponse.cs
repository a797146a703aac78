/*
 * Wraps one Order object as the only payload of this response.
 */
namespace Ralranor.App.Module.VasWebApi.Models.ProductSearch
{
    public class CompletePayOrderResponse
    {
        public Order Order { get; set; }
    }
}
