/*
 * Base class for the item colour models that derive from it; its protected constructor lets only
 * subclasses create instances, and BackgroundColor stays null until a subclass sets it.
 */
using Ralranor.App.Core.Contracts.UserInterface.Style;

namespace Ralranor.App.Common.Models
{
    public class MenuItemColorsModel
    {
        protected MenuItemColorsModel()
        {
        }

        public IColor BackgroundColor { get; set; }
    }
}
