using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Common.ProductPresentation.ProductPresentation;

namespace Ralranor.App.Common.ViewModels
{
    /// <summary>
    /// The view model for IBundleTicketView.
    /// </summary>
    public interface IBundleTicketViewModel :
        IBackableViewModel
    {
        /// <summary>
        /// Gets or sets the group presentation list.
        /// </summary>
        /// <value>
        /// The group presentation list.
        /// </value>
        ObservableList<GroupModelWithSubGroups> GroupPresentationList { get; set; }

        /// <summary>
        /// Command that runs when the user selects a bundle ticket from GroupPresentationList.
        /// </summary>
        ICommand SelectItemCommand { get; }
    }
}
