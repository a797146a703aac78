namespace Ralranor.App.Module.Ticketing.Contracts.Status
{
    /// <summary>
    /// Values are not in declaration order; DevelopmentInternal is 3 and Development is 0.
    /// </summary>
    public enum BackgroundSystemType
    {
        DevelopmentInternal = 3,
        Development = 0,
        TestSystem = 1,
        Production = 2
    }
}
