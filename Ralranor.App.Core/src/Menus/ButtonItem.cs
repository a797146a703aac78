using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Utilities;

namespace Ralranor.App.Core.Menus
{
    /// <summary>
    /// Implements a menu item that is shown as a button and executes a command
    /// </summary>
    public class ButtonItem : MenuItem
    {
        /// <summary>
        /// Protected, so items are created only through subclasses.
        /// </summary>
        protected ButtonItem() : base()
        {
            
        }

        /// <summary>
        /// Gets/sets the command that is executed when the item is selected
        /// </summary>
        public ICommand ButtonCommand
        {
            // Backed by Get and Set, so changes go through the base property store, unlike
            // CenterTitle, which is a plain auto-property.
            get => Get<ICommand>();
            set => Set(value);
        }

        /// <summary>
        /// Convenience accessor indicates if a subtitle has been specified
        /// </summary>
        public bool HasSubTitle
        {
            get
            {
                // Whitespace-only subtitles count as absent.
                if (!string.IsNullOrWhiteSpace(SubTitle)) 
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Indicates if the title must be centered
        /// </summary>
        public bool CenterTitle { get; set; }

        public bool IsElevated
        {
            get => Get<bool>();
            set => Set(value);
        }

        public IColor TitleImageColor
        {
            get => Get<IColor>();
            set => Set(value);
        }
    }
}
