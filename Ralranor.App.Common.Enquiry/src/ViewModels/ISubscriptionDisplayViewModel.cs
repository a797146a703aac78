using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Common.Enquiry.ViewModels
{
    /// <summary>
    /// The list of the saved connection subscriptions.
    /// </summary>
    public interface ISubscriptionDisplayViewModel : IMenuViewModel
    {
        /// <summary>
        /// Command that opens a subscription for editing.
        /// </summary>
        ICommand EditCommand { get; }

        /// <summary>
        /// Command that removes a subscription from the list.
        /// </summary>
        ICommand DeleteCommand { get; }
    }
}
