/*
 * A selectable list entry for one cibo stop. It shows the stop's name and a formatted distance,
 * uses a checkmark indicator that starts inactive, and takes its colours from the given model or
 * the default one.
 */
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Theme;
using Ralranor.App.PeldaVia.Models;
using Ralranor.App.Dordalio.Models.ColorsModel;
using Ralranor.App.UITest.Shared.Dordalio;

namespace Ralranor.App.Dordalio.Models.CiboModels
{
    public class StyledCiboStationMenuItem : BaseSelectableItem<IImage>, IStyledMenuItem<CiboStationColorsModel>
    {
        public StyledCiboStationMenuItem(CiboStop stop = null, CiboStationColorsModel colors = null)
        {
            Colors = colors ?? CiboStationColorsModel.DEFAULT;

            Stop = stop;

            InActiveIndicatorImage = CommonImageRessource.ICON_CHECKMARK_INACTIVE;
            ActiveIndicatorImage = CommonImageRessource.ICON_CHECKMARK_ACTIVE;
            IndicatorImage = InActiveIndicatorImage;
            TestAutomationId = $"{UITestAutomationDordalio.CiboSelectStationModel.StationItemTestAutomationId}_{Stop?.GlobalId}";
        }

        public CiboStationColorsModel Colors { get; set; }

        /// <summary>
        /// Setting the stop refreshes the UI test id and raises change notifications for the two
        /// properties derived from it, since those have no backing value of their own.
        /// </summary>
        public CiboStop Stop
        {
            get => Get<CiboStop>();
            set
            {
                Set(value);
                TestAutomationId = $"{UITestAutomationDordalio.CiboSelectStationModel.StationItemTestAutomationId}_{Stop?.GlobalId}";
                OnManyPropertiesChanged(nameof(StationName), nameof(DistanceString));
            }
        }

        public string StationName => Stop?.Name;

        /// <summary>
        /// Empty when the distance is unknown. Above 1000 it is shown in kilometres with one
        /// decimal, otherwise in whole metres, so 850 gives "850 m" and exactly 1000 still gives
        /// "1000 m".
        /// </summary>
        public string DistanceString
        {
            get
            {
                var distance = "";
                if (Stop?.Distance != null)
                {
                    distance = Stop?.Distance > 1000 ? $"{DistanceInKilometer:0.0} km" : $"{Stop.Distance:0} m";
                }

                return distance;
            }
        }

        public IColor BackgroundColor => Colors.BackgroundColor;
        public IColor StationNameTextColor => Colors.StationNameTextColor;
        public IColor DistanceTextColor => Colors.DistanceTextColor;
        public IColor DividerColor => Colors.DividerColor;

        private double? DistanceInKilometer => Stop?.Distance == null ? (double?)null : Stop.Distance / 1000;

        public ICommand OnSelected { get; set; }
    }
}
