using Ralranor.App.Module.Ticketing.ProductService;

namespace Ralranor.App.Common.Services
{
    public partial class CommonProductService : ProductService, ICommonProductService
    {
    }
}
