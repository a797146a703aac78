/*
 * Contract for the address dialog. UserService sets AddressInit to the address to edit, or to null
 * when creating one, and sets CloseOnSave before showing it.
 */
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Menus;
using Ralranor.App.Module.Ticketing.Contracts.User;

namespace Ralranor.App.Common.AuslagernTicketingModul
{
    public interface IAddressViewModel : IMenuViewModel, IBackableViewModel
    {
        IAddress AddressInit { get; set; }
        IAddress Address { get; set; }
        bool CloseOnSave { get; set; }
        ICommand SaveCommand { get; }

        string SaveButtonTitle { get; }
        bool SaveButtonHidden { get; }
    }
}
