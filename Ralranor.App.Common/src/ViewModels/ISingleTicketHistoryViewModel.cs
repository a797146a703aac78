/*
 * Contract for a menu screen showing one settable TicketHistoryModel, with a navigation bar model
 * through INavigationBarViewModel.
 */
namespace Ralranor.App.Common.ViewModels
{
    using Ralranor.App.Common.MenuItems;
    using Ralranor.App.Core.Architecture;
    using Ralranor.App.Core.Menus;

    public interface ISingleTicketHistoryViewModel : IMenuViewModel, INavigationBarViewModel
    {
        TicketHistoryModel Ticket { get; set; }
    }
}
