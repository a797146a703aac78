/*
 * Carries a Google Wallet link as a single string.
 */
namespace Ralranor.App.Module.Ticketing.Contracts.Wallet
{
    public class CreateTransitPassGoogleResponse
    {
        public string GoogleWalletLink { get; set; }
    }
}
