namespace Ralranor.App.Core.Contracts
{
    using System.Threading.Tasks;

    /// <summary>
    /// Account service.
    /// </summary>
    public interface IAccountService
    {
        /// <summary>
        /// Gets the user name of the last login
        /// </summary>
        string UserNameLastLogin { get; }

        /// <summary>
        /// Called after a successful login
        /// </summary>
        Task LoginSuccessful();

        /// <summary>
        /// Logs the user out
        /// </summary>
        Task Logout();

        /// <summary>
        /// Performs the updates after a login
        /// </summary>
        Task LoginUpdates();
    }
}
