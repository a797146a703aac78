/*
 * Declares one awaitable operation with no inputs and no result.
 */
using System.Threading.Tasks;

namespace Ralranor.App.Core.Architecture
{
    public interface IPresentationTracker
    {
        Task TrackPresentation();
    }
}
