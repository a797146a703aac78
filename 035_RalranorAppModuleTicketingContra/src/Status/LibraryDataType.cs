using System;

namespace Ralranor.App.Module.Ticketing.Contracts.Status
{
    /// <summary>
    /// All is 31, which also sets bits 1 and 2 that have no named member here.
    /// </summary>
    [Flags]
    public enum LibraryDataType
    {
        All = 31,
        Content = 4,
        PayMethods = 8,
        TariffPoints = 16
    }
}
