/*
 * Order states to select by: All, NotCanceled and Canceled, implicitly numbered 0 to 2.
 */
namespace Ralranor.App.Module.Ticketing.Contracts.Orders
{
    public enum OrderStates
    {
        All,
        NotCanceled,
        Canceled
    }
}
