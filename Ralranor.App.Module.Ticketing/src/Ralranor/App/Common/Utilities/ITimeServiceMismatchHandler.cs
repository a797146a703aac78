using System.Threading.Tasks;

namespace Ralranor.App.Common.Utilities
{
    /// <summary>
    /// Told by TimeService when the device clock runs more than the allowed span ahead of the server.
    /// </summary>
    public interface ITimeServiceMismatchHandler
    {
        Task TimeMismatch();
    }
}
