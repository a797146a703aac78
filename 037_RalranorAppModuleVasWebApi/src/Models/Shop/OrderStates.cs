namespace Ralranor.App.Module.VasWebApi.Models.Shop
{
    /// <summary>
    /// All is 0 and works as a filter value, not as a state an order can be in.
    /// </summary>
    public enum OrderStates
    {
        All = 0,
        NotCanceled = 1,
        Canceled = 2
    }
}
