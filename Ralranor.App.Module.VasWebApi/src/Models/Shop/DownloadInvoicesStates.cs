namespace Ralranor.App.Module.VasWebApi.Models.Shop
{
    /// <summary>
    /// Error is 0, so an unset state reads as Error.
    /// </summary>
    public enum DownloadInvoicesStates
    {
        Error = 0,
        Running = 1,
        Completed = 2,
        // Names the invoice download (007) uses: 0 is a backend error.
        Null = Error,
        Ready = Completed
    }
}
