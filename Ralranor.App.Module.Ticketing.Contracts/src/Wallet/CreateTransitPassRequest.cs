/*
 * Points to one entitlement for a wallet pass by order number, sale ident and entitlement ident.
 */
namespace Ralranor.App.Module.Ticketing.Contracts.Wallet
{
    public class CreateTransitPassRequest
    {
        public long OrderNumber { get; set; }
        public string SaleIdent { get; set; }
        public string EntitlementIdent { get; set; }
    }
}
