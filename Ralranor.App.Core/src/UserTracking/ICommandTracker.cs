/*
 * Contract that records one command from the info describing it.
 */
using Ralranor.App.Core.Architecture;

namespace Ralranor.App.Core.UserTracking
{
    public interface ICommandTracker
    {
        void TrackCommand(ICommandTrackerInfo commandTrackerInfo);
    }
}
