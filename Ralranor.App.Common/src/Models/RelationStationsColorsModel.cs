/*
 * Defines the image, start station and destination station colours of a relation stations item,
 * plus the inherited background, with a shared default instance.
 */
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Common.Theme;

namespace Ralranor.App.Common.Models
{
    public class RelationStationsColorsModel : MenuItemColorsModel
    {
        public static RelationStationsColorsModel DEFAULT = new RelationStationsColorsModel();

        public IColor ImageColor { get; set; } = CommonColor.RelationStationsItemImage;
        public IColor StartStationColor { get; set; } = CommonColor.RelationStationsItemStartStation;
        public IColor DestinationStationColor { get; set; } = CommonColor.RelationStationsItemDestinationStation;
        /// <summary>
        /// Runs after the property initializers, so only the background is set here.
        /// </summary>
        public RelationStationsColorsModel()
        {
            BackgroundColor = CommonColor.RelationStationsItemBackground;
        }
    }
}
