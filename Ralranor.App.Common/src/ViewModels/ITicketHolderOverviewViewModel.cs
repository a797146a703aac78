/*
 * Contract for a menu screen that chooses a ticket holder. Given a TicketHolderParameter, it
 * exposes the selected TicketHolder and a flag saying whether the holder changed.
 */
namespace Ralranor.App.Common.ViewModels
{
    using Ralranor.App.Common.ProductPresentation.ProductParameter.TicketHolder;
    using Ralranor.App.Core.Architecture;
    using Ralranor.App.Core.Menus;
    using Ralranor.App.Module.Ticketing.ProductParameter.TicketHolder;
    using TicketHolderParameter = Ralranor.App.Common.ProductPresentation.ProductParameter.TicketHolder.TicketHolderParameter;

    public interface ITicketHolderOverviewViewModel : IMenuViewModel
    {
        /// <summary>
        /// The alias selects the ProductPresentation TicketHolderParameter over a same-named type
        /// in the imported Module.Ticketing namespace.
        /// </summary>
        TicketHolderParameter Parameter { get; set; }

        bool TicketHolderChanged { get; }

        TicketHolder SelectedTicketHolder { get; }
    }
}
