namespace Ralranor.App.Common.ViewModels
{
    using Ralranor.App.Core.Architecture;
    using Ralranor.App.Core.Contracts;
    using Ralranor.App.Core.Contracts.UserInterface.Style;

    /// <summary>
    /// Denotes the wallet page showing the ticket types in a vertical list.
    /// </summary>
    public interface IGroupedWalletViewModel : IWalletViewModel
    {
        /// <summary>
        /// Gets the favorite button color.
        /// </summary>
        IColor FavoriteButtonColor { get; }

        /// <summary>
        /// Gets the open favorites command.
        /// </summary>
        ICommand OpenFavoriteTicketsCommand { get; }

        /// <summary>
        /// Automation id used by UI tests to find the favourites button.
        /// </summary>
        IUITestAutomationId FavoriteButtonTestAutomatedTestId { get; }
    }
}
