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

        TimeOut
    }
}
