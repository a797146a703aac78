/*
 * Contract for announcing a backend switch: BackendSystemChanged takes the new BackendSystem, and
 * handlers of OnBackendSystemChanged receive it inside BackendSystemChangedArgs.
 */
using Ralranor.App.Core.Definitions;

namespace Ralranor.App.Core.Contracts
{
    public interface IEventService
    {
        event OnBackendSystemChangedEventHandler OnBackendSystemChanged;

        void BackendSystemChanged(BackendSystem backendSystem);
    }

    public delegate void OnBackendSystemChangedEventHandler(object sender, BackendSystemChangedArgs e);
}
