using System.Threading.Tasks;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Module.ExternalWallet.Droid
{
    /// <summary>
    /// Saves a ticket to Google Wallet: the save link that the web API made for the ticket is
    /// opened, and Google Wallet takes the pass from there.
    /// </summary>
    public class AndroidExternalWalletExporter : IExternalGoogleWalletExporter
    {
        private readonly IServiceHelper _serviceHelper;

        public AndroidExternalWalletExporter(IServiceHelper serviceHelper)
        {
            _serviceHelper = serviceHelper;
        }

        public Task<bool> ExportTicket(string googleLink)
        {
            _serviceHelper.OpenUrl(googleLink);
            return Task.FromResult(true);
        }
    }
}
