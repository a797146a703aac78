namespace Ralranor.App.Module.Ticketing.ProductService
{
    public partial class ProductService : IProductService
    {
    }
}
