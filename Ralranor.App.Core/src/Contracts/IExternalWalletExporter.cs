namespace Ralranor.App.Core.Contracts
{
    using System.Threading.Tasks;

    /// <summary>
    /// Exports tickets to the Apple Wallet
    /// </summary>
    public interface IExternalAppleWalletExporter
    {
        /// <summary>
        /// Exports the ticket
        /// </summary>
        /// <param name="applePass">Apple pass.</param>
        Task<bool> ExportTicket(string applePass);
    }

    /// <summary>
    /// Exports tickets to the Google Wallet
    /// </summary>
    public interface IExternalGoogleWalletExporter
    {
        /// <summary>
        /// Exports the ticket
        /// </summary>
        /// <param name="googleLink">Google link.</param>
        Task<bool> ExportTicket(string googleLink);
    }
}
