using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Common.Enquiry.Models;

namespace Ralranor.App.Common.Enquiry.ViewModels
{
    /// <summary>
    /// Used both to create a new subscription and to edit an existing one. The Setup overload that
    /// is called decides which.
    /// </summary>
    public interface IAddOrEditSubscriptionViewModel : IMenuViewModel
    {
        /// <summary>
        /// Command for choosing from the filter options that allow several values.
        /// </summary>
        ICommand MultipleChoiceSelectCommand { get; }

        /// <summary>
        /// Command that applies the changes to the subscription.
        /// </summary>
        ICommand EditCommand { get; }

        /// <summary>
        /// The setup for the view model is used when editing an existing subscription, when there is no param for the display model.
        /// The existingSubscription param contains the previously selected values.
        /// </summary>
        void Setup(SubscriptionDisplayModel existingSubscription);

        /// <summary>
        /// The setup for the view model is used when adding an new subscription, when there is no preselected params set.
        /// The connection param contains the preselected basic filter params.
        /// </summary>
        void Setup(ConnectionModel connection);
    }
}
