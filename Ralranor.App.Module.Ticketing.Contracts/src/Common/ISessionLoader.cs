/*
 * Loads the current session, and unloads it after an account upgrade.
 */
namespace Ralranor.App.Module.Ticketing.Contracts.Common
{
    public interface ISessionLoader
    {
        ISession LoadSession();

        void UnloadAfterAccountUpgrade();
    }
}
