namespace Ralranor.App.Core.Contracts
{
    using System.Threading.Tasks;

    /// <summary>
    /// Single app shortcut
    /// </summary>
    public interface IShortCutSingleItem
    {
        /// <summary>
        /// Gets the shortcut type
        /// </summary>
        string ShortCutType { get; }

        /// <summary>
        /// Gets the title
        /// </summary>
        string Title { get; }

        /// <summary>
        /// Gets the sub title
        /// </summary>
        string SubTitle { get; }

        /// <summary>
        /// Gets the shortcut icon
        /// </summary>
        string ShortCutIcon { get; }

        /// <summary>
        /// Executes the shortcut
        /// </summary>
        Task Execute();
    }
}
