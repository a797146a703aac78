/*
 * Extends the shopping cart contract by one command, named by its qualified path because
 * Core.Contracts is not imported in this file.
 */
using Ralranor.App.Core.Architecture;
using System.ComponentModel;

namespace Ralranor.App.Common.ViewModels.ShoppingCart
{
    public interface IExtendedShoppingCartViewModel : IShoppingCartViewModel, INotifyPropertyChanged, IBackableViewModel
    {
        Core.Contracts.ICommand ShowTicketInfoCommand { get; }
    }
}
