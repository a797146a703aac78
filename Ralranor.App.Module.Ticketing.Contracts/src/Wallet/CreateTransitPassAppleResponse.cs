/*
 * Carries the Apple Wallet pass as a single string.
 */
namespace Ralranor.App.Module.Ticketing.Contracts.Wallet
{
    public class CreateTransitPassAppleResponse
    {
        public string AppleWalletPass { get; set; }
    }
}
