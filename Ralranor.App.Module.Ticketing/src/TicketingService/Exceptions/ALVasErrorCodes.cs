using Ralranor.App.Module.VasWebApi.Models.Shop;

namespace Ralranor.App.Module.Ticketing.TicketingService.Exceptions
{
    /// <summary>
    /// Web API error codes the ticketing service tells apart.
    /// </summary>
    public static class ALVasErrorCodes
    {
        public const int OrderNotFoundCode = (int)ShopError.NoOrderFound;
    }
}
