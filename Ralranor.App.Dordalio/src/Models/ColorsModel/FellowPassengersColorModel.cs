/*
 * Menu item colors for fellow passengers, with a themed background and divider. DEFAULT hides the
 * base's field and holds one shared, mutable instance of this type.
 */
using Ralranor.App.Common.Models;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Dordalio.Theme;

namespace Ralranor.App.Dordalio.Models.ColorsModel
{
    public class FellowPassengersColorModel : MenuItemColorsModel
    {
        public new static FellowPassengersColorModel DEFAULT = new FellowPassengersColorModel();

        public FellowPassengersColorModel()
        {
            BackgroundColor = DordalioColor.FellowPassengersBackground;
        }

        public IColor DividerColor { get; set; } = DordalioColor.FellowPassengersDivider;
    }
}
