/*
 * Carries the outcome of a ticket update: a wallet update error code plus a free-text error, both
 * set in the constructor and writable afterwards.
 */
using Ralranor.App.Common.Wallet;
namespace Ralranor.App.Common.Tickets
{
    public class UpdateTicketsResult
    {
        public UpdateTicketsResult(
            WalletUpdateError error,
            string explicitError)
        {
            Error = error;
            ExplicitError = explicitError;
        }

        public WalletUpdateError Error
        {
            get;
            set;
        }

        public string ExplicitError
        {
            get;
            set;
        }
    }
}
