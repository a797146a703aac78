/*
 * Backend status: API version, whether this client is obsolete, and the background system.
 */
namespace Ralranor.App.Module.Ticketing.Contracts.Status
{
    public interface IBackendStatus
    {
        string ApiVersion { get; }

        bool ClientIsObsolete { get; }

        BackgroundSystemType BackgroundSystemType { get; }
    }
}
