/*
 * Shared contract for ticket shop view models, covering selection and cart commands, grouped
 * product data with subgroups, the current station and cart styling. InitializationTcs exposes a
 * TaskCompletionSource of bool whose Task callers can await.
 */
using System.Threading.Tasks;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.Ticketing.Stations;
using Ralranor.App.Common.ProductPresentation.ProductPresentation;
namespace Ralranor.App.Common.ProductPresentation
{
    public interface IBaseTicketShopViewModel : IViewModel
    {
        ICommand SelectItemCommand { get; }

        ICommand ShoppingCartCommand { get; }

        IDataSource<GroupModelWithSubGroups> GroupPresentations { get; }

        Station Station { get; set; }
        TaskCompletionSource<bool> InitializationTcs { get; }

        IImage ShoppingCartImage { get; }
        IColor ShoppingCartImageColor { get; }

        VisibilityState ShoppingCartVisibility { get; }

        /// <summary>
        /// Returns void, so callers cannot await the load, unlike ReloadTicketShop, which returns a
        /// Task.
        /// </summary>
        void LoadProductsFromApi();

        Task ReloadTicketShop();
    }
}
