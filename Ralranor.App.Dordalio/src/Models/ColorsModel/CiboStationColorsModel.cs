/*
 * Menu item colors for a station entry, adding name, distance and divider colors. The static
 * DEFAULT hides the base's, so it gives a shared instance of this type; setting its properties
 * changes it for every user of DEFAULT.
 */
using Ralranor.App.Common.Models;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Dordalio.Theme;

namespace Ralranor.App.Dordalio.Models.ColorsModel
{
    public class CiboStationColorsModel : MenuItemColorsModel
    {
        public new static CiboStationColorsModel DEFAULT = new CiboStationColorsModel();

        public CiboStationColorsModel()
        {
            BackgroundColor = DordalioColor.CiboStationBackground;
        }

        public IColor StationNameTextColor { get; set; } = DordalioColor.CiboStationNameTextColor;
        public IColor DistanceTextColor { get; set; } = DordalioColor.CiboStationDistanceTextColor;
        public IColor DividerColor { get; set; } = DordalioColor.CiboStationDivider;
    }
}
