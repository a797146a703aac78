/*
 * Contract for a view model that supports back navigation and shows one settable TicketItemModel.
 */
namespace Ralranor.App.Common.ViewModels
{
    using Ralranor.App.Common.Wallet;
    using Ralranor.App.Core.Architecture;

    public interface IFullScreenTicketViewModel : IViewModel, IBackableViewModel
    {
        public TicketItemModel TicketModel { get; set; }
    }
}
