namespace Ralranor.App.Core.Contracts
{
    using System.Threading.Tasks;

    /// <summary>
    /// Application start command.
    /// </summary>
    public interface IAppStartCommand
    {
        /// <summary>
        /// Execute the specified parameters.
        /// </summary>
        /// <param name="parameters">Parameters.</param>
        Task Execute(params object[] parameters);
    }
}
