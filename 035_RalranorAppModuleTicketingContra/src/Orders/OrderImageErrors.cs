namespace Ralranor.App.Module.Ticketing.Contracts.Orders
{
    /// <summary>
    /// Has no zero member, so a default value already reads as InvalidOrderNumber.
    /// </summary>
    public enum OrderImageErrors
    {
        InvalidOrderNumber
    }
}
