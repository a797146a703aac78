/*
 * Selects the target wallet for a ticket export, either Apple or Google.
 */
namespace Ralranor.App.Common.Utilities
{
    public enum TicketExportToWalletMode
    {
        Apple,
        Google
    }
}
