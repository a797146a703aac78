/*
 * Event arguments carrying the BackendSystem that was switched to; it is set in the constructor
 * and read-only after that.
 */
using System;
using Ralranor.App.Core.Definitions;

namespace Ralranor.App.Core.Definitions
{
    public class BackendSystemChangedArgs : EventArgs
    {
        public BackendSystem BackendSystem { get; }

        public BackendSystemChangedArgs(BackendSystem backendSystem)
        {
            BackendSystem = backendSystem;
        }
    }
}
