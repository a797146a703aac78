namespace Ralranor.App.Module.Ticketing.Contracts.Orders
{
    /// <summary>
    /// Kept apart from Common.Gender; the two enums use different names for the zero value.
    /// </summary>
    public enum Genders
    {
        Unknown = 0,
        Male = 1,
        Female = 2
    }
}
