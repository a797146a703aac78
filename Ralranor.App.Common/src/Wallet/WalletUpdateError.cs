namespace Ralranor.App.Common.Wallet
{
    /// <summary>
    /// Reason a wallet update failed, with NoError for success.
    /// </summary>
    public enum WalletUpdateError
    {
        NoError,

        NoConnectivity,

        NotLoggedIn,

        WebApiError,

        UpdateAborted,

        TimeOut,
        // Names the wallet and history screens (ViewModels) use; aliases of NoError.
        Ok = NoError, None = NoError
    }
}
