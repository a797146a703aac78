namespace Ralranor.App.Module.Ticketing
{
    /// <summary>
    /// Selects how a wallet entry is displayed; DEFAULT is the standard view.
    /// </summary>
    public enum WalletItemType
    {
        /// <summary>
        /// Default view 
        /// </summary>
        DEFAULT,

        CIBO
    }
}
