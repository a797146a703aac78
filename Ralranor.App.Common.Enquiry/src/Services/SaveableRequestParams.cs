using System;

namespace Ralranor.App.Common.Enquiry.Services
{
    /// <summary>
    /// This enum can be used to decide, which request params are saveable by the storage.
    /// </summary>
    [Flags]
    public enum SaveableRequestParams
    {
        /// <summary>
        /// Each option takes its own bit so several can be combined. For example, Obstacles | MoT
        /// is 2 + 8 = 10. A new option needs the next free power of two, which is 16.
        /// </summary>
        Interchanges = 0b_0000_0000_0000_0000_0000_0000_000_0001,
        Obstacles = 0b_0000_0000_0000_0000_0000_0000_000_0010,
        WalkingSpeed = 0b_0000_0000_0000_0000_0000_0000_000_0100,
        MoT = 0b_0000_0000_0000_0000_0000_0000_000_1000
    }
}
