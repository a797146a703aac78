using System;
using System.Threading.Tasks;

namespace Ralranor.App.Common.Utilities
{
    /// <summary>
    /// Provides methods for internet access check. Allows to check whether internet (mobile network) is accessible.
    /// </summary>
    public interface IMobileNetworkConnectionCheck
    {
        /// <summary>
        /// Checks known connection profiles.
        /// </summary>
        Task<T> CheckConnection<T>(Func<Task<T>> connectionAvailableTask);
    }
}
