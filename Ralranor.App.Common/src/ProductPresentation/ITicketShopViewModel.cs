/*
 * Extends the base ticket shop contract with user notifications, tab icons and text, and
 * loading-state presentation. That presentation is a filtered products state plus visibilities for
 * product groups, the progress bar and the retry button, with a retry command and its text and
 * colours. Deinit and two async methods that return Task complete the contract.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Utilities;
using System.Threading.Tasks;

namespace Ralranor.App.Common.ProductPresentation
{
    public interface ITicketShopViewModel : IBaseTicketShopViewModel
    {
        /// <summary>
        /// Unlike RetryCommand, the two notification commands are settable, so they can be replaced
        /// from outside.
        /// </summary>
        ICommand UserNotificationHideCommand { get; set; }

        ICommand UserNotificationShowLinkCommand { get; set; }

        ICommand RetryCommand { get; }

        UserNotificationModel UserNotification { get; set; }

        FilteredProductsState CurrentFilteredProductsLoadingState { get; }

        IImage UserNotificationCloseImage { get; }

        IImage TabIconResourceActive { get; set; }

        IImage TabIconResourceInactive { get; set; }

        ITextResource LoadingProductsErrorText { get; }
        ITextResource RetryButtonText { get; }

        VisibilityState ProductGroupsVisiblity { get; }

        VisibilityState ProgressBarVisibility { get; }

        VisibilityState RetryButtonVisiblity { get; }

        ButtonColorsModel RetryButtonColors { get; }

        void Deinit();

        bool TicketShopFinished { get; }
        bool TicketShopLoadingOrError { get; }

        Task NotifyChangeRecentTicketStoreAsync();

        ITextResource TabText { get; }
        Task UpdateUserNotifications();
    }
}
