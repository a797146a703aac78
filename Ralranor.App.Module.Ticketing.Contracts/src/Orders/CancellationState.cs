namespace Ralranor.App.Module.Ticketing.Contracts.Orders
{
    /// <summary>
    /// Zero is the default, so an order state that was never set reads as non-cancelable.
    /// </summary>
    public enum CancellationState
    {
        NonCancelable = 0,
        Cancelable = 1,

        //not in use yet
        Cancelled = 2 //ApiOrderSaleState.Deleted
    }
}
