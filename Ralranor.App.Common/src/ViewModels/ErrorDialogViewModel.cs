using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Menus;
using Ralranor.App.UITest.Shared;
using static Ralranor.App.UITest.Shared.UITestAutomation;

namespace Ralranor.App.Common.ViewModels
{
    /// <summary>
    /// View model for <see cref="ErrorDialogView"/>
    /// </summary>
    /// <seealso cref="Ralranor.App.Core.Menus.MenuViewModel" uses IErrorDialogViewModel/>
    /// <seealso cref="Ralranor.App.Common.ViewModels.IErrorDialogViewModel" />
    public class ErrorDialogViewModel : MenuViewModel, IErrorDialogViewModel
    {
        #region properties

        /// <summary>
        /// Gets or sets the close dialog command.
        /// </summary>
        /// <value>The close dialog command.</value>
        public ICommand? CloseDialogCommand { get; set; }

        /// <summary>
        /// Gets the close dialog button test automation identifier.
        /// </summary>
        /// <value>The close dialog button test automation identifier.</value>
        public string CloseDialogButtonTestAutomationId => ErrorDialogView.ErrorDialogCloseButtonAutomationId;

        /// <summary>
        /// Gets the error dialog accept button automation identifier.
        /// </summary>
        /// <value>The error dialog accept button automation identifier.</value>
        public string ErrorDialogAcceptButtonAutomationId => ErrorDialogView.ErrorDialogBoxAcceptButtonAutomationId;

        /// <summary>
        /// Gets the error dialog cancel button automation identifier.
        /// </summary>
        /// <value>The error dialog cancel button automation identifier.</value>
        public string ErrorDialogCancelButtonAutomationId => ErrorDialogView.ErrorDialogCancelButtonAutomationId;

        /// <summary>
        /// Gets the error dialog yes button automation identifier.
        /// </summary>
        /// <value>The error dialog yes button automation identifier.</value>
        public string ErrorDialogYesButtonAutomationId => ErrorDialogView.ErrorDialogYesButtonAutomationId;

        /// <summary>
        /// Gets the error dialog no button automation identifier.
        /// </summary>
        /// <value>The error dialog no button automation identifier.</value>
        public string ErrorDialogNoButtonAutomationId => ErrorDialogView.ErrorDialogNoButtonAutomationId;

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public string? Description { get; set; }
        #endregion

        #region constructor
        
        public ErrorDialogViewModel(ICoreApp coreApp) : base(coreApp)
        {
            // Closing only dismisses the dialog; no menu item handler runs.
            CloseDialogCommand = new AsyncCommand(() => Presenter.DismissDialogAsync(this));
        }
        #endregion

        #region overrides

        /// <inheritdoc />
        public override bool IsUserDismissable { get; }
        #endregion

        #region methods

        /// <summary>
        /// Setups for alert dialog by using MenuItems (Which contain Title and Handler to click the item) and an optional description
        /// </summary>
        /// <param name="title">The title for the alert box</param>
        /// <param name="description">The description below the title in the alert box</param>
        /// <param name="testAutomationId">The world wide used unique id for the menu items inside the alert box</param>
        /// <param name="menuItemList">The menu item list</param>
        public void Setup(string title, string? description, IUITestAutomationId testAutomationId, ObservableList<MenuItem> menuItemList)
        {
            Title = title;
            Description = description;

            // Only the Name of the identifier is used. Per the parameter description, it is meant
            // to be unique for the items in the box.
            TestAutomationId = testAutomationId.Name;

            // The given list supplies the dialog's actions; each item carries its own title and
            // click handler.
            SetItems(menuItemList);
        }
        #endregion
    }
}
