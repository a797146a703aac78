/*
 * Declares a pay method list contract. InitType chooses how the screen is entered, LoadPayMethods
 * returns the methods asynchronously, and the commands select a method or start a prepaid top-up.
 */
using Ralranor.App.Common.Payment;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Utilities;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Ralranor.App.Common.ViewModels.Settings
{
    public interface IPayMethodsViewModel : IMenuViewModel, INotifyPropertyChanged, IBackableViewModel
    {
        PayMethodsViewModelInitType InitType { get; set; }

        Task<IEnumerable<PayMethodModel>> LoadPayMethods();

        ICommand SelectItemCommand { get; }

        ICommand PrepaidTopUpCommand { get; }

        bool UserChangedFavouritePaymethod { get; }

        VisibilityState LoadingPayMethodsInProgress { get; }
    }

    /// <summary>
    /// AddEdit and AssignFavoritePayMethod share their values with the two dismiss members. A
    /// switch can therefore hold only one name per value, and ToString may return either name.
    /// </summary>
    public enum PayMethodsViewModelInitType
    {
        Default,

        FromGuestCheckOut,

        DismissAfterSelectPayMethodSync,

        DismissAfterSelectPayMethodAsync,
        // Names the Dordalio brand uses: the Cibo check-in waits for the newly chosen method, the cart closes on a pick.
        AddEdit = DismissAfterSelectPayMethodAsync, AssignFavoritePayMethod = DismissAfterSelectPayMethodSync
    }
}
