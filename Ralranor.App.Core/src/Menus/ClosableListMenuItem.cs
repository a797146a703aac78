using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Utilities;

namespace Ralranor.App.Core.Menus
{
    /// <summary>
    /// Implements a menu item that shows a closable list of selections
    /// </summary>
    public class ClosableListMenuItem : MenuItem
    {
        /// <summary>
        /// Title image and list start hidden, and ChangeState starts as a command that does
        /// nothing.
        /// </summary>
        protected ClosableListMenuItem()
        {
            TitleImageVisibility = VisibilityState.Gone;
            ListSelectionVisibility = VisibilityState.Gone;
            // Virtual and get-only, so subclasses replace this no-op by overriding the property.
            ChangeState = new ActionCommand((s, parameter) => { });
        }

        /// <summary>
        /// A command to change the state and execute save callback
        /// </summary>
        public virtual ICommand ChangeState { get; }

        /// <summary>
        /// The visibility state of TitleImage
        /// </summary>
        public VisibilityState TitleImageVisibility
        {
            get => Get<VisibilityState>();
            set => Set(value);
        }

        /// <summary>
        /// The list of datasource
        /// </summary>
        public IDataSource ListSelections
        {
            // The list of selections comes from a data source held in the base property store.
            get => Get<IDataSource>();
            set => Set(value);
        }

        /// <summary>
        /// The visiblity state of ListSelection
        /// </summary>
        public VisibilityState ListSelectionVisibility
        {
            get => Get<VisibilityState>();
            set => Set(value);
        }
    }
}
