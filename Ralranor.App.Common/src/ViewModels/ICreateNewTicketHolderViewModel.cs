/*
 * Contract for a menu screen that is given a TicketHolderConfig and exposes the TicketHolder it
 * created, plus a ShouldBeSelected flag.
 */
namespace Ralranor.App.Common.ViewModels
{
    using System.ComponentModel;
    using Ralranor.App.Common.ProductPresentation.ProductParameter.TicketHolder;
    using Ralranor.App.Core.Menus;
    using Ralranor.App.Module.Ticketing.ProductParameter.TicketHolder;
    using TicketHolderConfig = Ralranor.App.Common.ProductPresentation.ProductParameter.TicketHolder.TicketHolderConfig;

    public interface ICreateNewTicketHolderViewModel : IMenuViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// The alias ties this to the ProductPresentation TicketHolderConfig, even though the
        /// Module.Ticketing TicketHolder namespace is imported too.
        /// </summary>
        TicketHolderConfig TicketHolderConfig { get; set; }

        bool ShouldBeSelected { get; }

        TicketHolder CreatedTicketHolder { get; }
    }
}
