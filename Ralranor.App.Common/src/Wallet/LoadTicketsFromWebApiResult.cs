/*
 * Carries the outcome of loading tickets from a web API: a success flag, an update error and an
 * explicit error text fixed at construction, plus settable lists of valid and invalid wallet
 * items.
 */
using System.Collections.Generic;

namespace Ralranor.App.Common.Wallet
{
    public class LoadTicketsFromWebApiResult
    {
        public LoadTicketsFromWebApiResult(bool isSuccessfull, WalletUpdateError updateError, string explicitError)
        {
            IsSuccessfull = isSuccessfull;
            UpdateError = updateError;
            ExplicitError = explicitError;
        }
        
        public bool IsSuccessfull { get; }

        public WalletUpdateError UpdateError { get; }

        public string ExplicitError { get; }

        public List<Module.TicketingApp.WalletItem> WalletItems { get; set; }

        public List<Module.TicketingApp.WalletItem> InvalidWalletItems { get; set; }
    }
}
