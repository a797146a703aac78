using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Definitions;

namespace Ralranor.App.Common.Services
{
    /// <summary>
    /// Passes a change of the backend system on to everyone subscribed to OnBackendSystemChanged.
    /// </summary>
    public class EventService : IEventService
    {
        public event OnBackendSystemChangedEventHandler OnBackendSystemChanged;

        public void BackendSystemChanged(BackendSystem backendSystem)
        {
            OnBackendSystemChanged?.Invoke(this, new BackendSystemChangedArgs(backendSystem));
        }
    }
}
