using System;

namespace Ralranor.App.Module.Ticketing.Contracts.Status
{
    /// <summary>
    /// All is 31: Order, Message, Content, PayMethods and TariffPoints.
    /// </summary>
    [Flags]
    public enum LibraryDataType
    {
        All = 31,
        Content = 4,
        PayMethods = 8,
        TariffPoints = 16,
        // Names the ticketing app (036) uses: the bits 1 and 2 that All sets.
        Order = 1, Message = 2
    }
}
