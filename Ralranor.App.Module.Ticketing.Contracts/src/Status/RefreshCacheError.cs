using System;

namespace Ralranor.App.Module.Ticketing.Contracts.Status
{
    /// <summary>
    /// NoError is 1, not 0, so it is a bit of its own and can be set with failure bits.
    /// </summary>
    [Flags]
    public enum RefreshCacheError
    {
        NoError = 1,
        /// <summary>
        /// All is the sum of the five failure bits, 62, and does not include NoError.
        /// </summary>
        All = Orders + Messages + Content + PayMethods + TariffPoints,
        Orders = 2,
        Messages = 4,
        Content = 8,
        PayMethods = 16,
        TariffPoints = 32,
        // Names the ticketing app (036) uses; aliases share the value of the member they name.
        Order = Orders, Message = Messages, Tariff = TariffPoints,
        // Results of the legal screen's refresh (007): Success is NoError, NoConnection its own flag.
        Success = NoError, NoConnection = 64
    }
}
