/*
 * Wraps one price level parameter as a selectable display entry, where the check indicator and
 * text color are computed from the selection flag rather than stored, so toggling IsSelected alone
 * drives their change notifications.
 */
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface.Style;

namespace Ralranor.App.Common.ProductPresentation.ProductDialog
{
    public class SinglePriceLevelModel : MonitoredObject
    {
        bool _selected;

        public IImage BackgroundImage { get; set; }
        public bool Clickable { get; }
        public PriceLevelParameter Parameter { get; }

        public SinglePriceLevelModel(PriceLevelParameter parameter, bool clickable, bool selected, IImage backgroundImage)
        {
            Parameter = parameter;
            Clickable = clickable;
            BackgroundImage = backgroundImage;
            // Assigned through the property last, so the constructor also raises the dependent
            // notifications.
            IsSelected = selected;
        }        

        public bool IsSelected
        {
            get { return _selected; }
            set
            {
                _selected = value;
                // The strings must match the computed property names below; the notification is
                // raised even when the value is unchanged.
                OnManyPropertiesChanged("IndicatorImage", "PriceLevelImage", "TextColor");
            }
        }

        public IImage IndicatorImage =>
            IsSelected ? CommonImageRessource.ICON_CHECKMARK_ACTIVE : CommonImageRessource.ICON_CHECKMARK_INACTIVE;

        public IColor TextColor =>
            IsSelected ? ParameterConfig.DefaultTextColor : ParameterConfig.InactiveTextColor;

        /// <summary>
        /// A null Parameter yields a null image.
        /// </summary>
        public IImage PriceLevelImage => Parameter?.PriceLevelIcon;
    }
}
