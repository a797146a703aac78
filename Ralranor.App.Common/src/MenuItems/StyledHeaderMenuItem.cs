using Ralranor.App.Common.Models;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;

namespace Ralranor.App.Common.MenuItems
{
    /// <summary>
    /// Repraesentiert eine Kopfzeile mit Text und ggf. Bild
    /// </summary>
    public class StyledHeaderMenuItem : HeaderItem, IStyledMenuItem<HeaderItemColorsModel>
    {
        /// <summary>
        /// Setzt oder liefert die Farben.
        /// </summary>
        public HeaderItemColorsModel Colors { get; set; }

        /// <summary>
        /// Erstellt ein neues leeres <see cref="StyledHeaderMenuItem"/> Objekt.
        /// </summary>
        public StyledHeaderMenuItem(HeaderItemColorsModel colors = null)
        {
            // Without explicit colours the default header colours apply, so the colour getters
            // never see a null Colors through this constructor.
            Colors = colors ?? HeaderItemColorsModel.DEFAULT;
        }

        /// <summary>
        /// Liefert die Hintergrundfarbe.
        /// </summary>
        public IColor BackgroundColor => Colors.BackgroundColor;

        /// <summary>
        /// Liefert die Farbe der Ueberschrift.
        /// </summary>
        public IColor HeaderColor => Colors.HeaderColor;

        /// <summary>
        /// Liefert die Farbe des Untertitels.
        /// </summary>
        public IColor DetailColor => Colors.DetailColor;

        /// <summary>
        /// Liefert die Farbe der Ränder.
        /// </summary>
        public IColor DividerColor => Colors.DividerColor;

        /// <summary>
        /// Liefert die Farbe des Bildes.
        /// </summary>
        public IColor NavImageColor => Colors.NavImageColor;


        /// <summary>
        /// Raises change notification, so HasNavImage should be re-read by the view when this
        /// changes.
        /// </summary>
        public IImage NavImageResource
        {
            get => Get<IImage>();
            set => Set(value);
        }


        /// <summary>
        /// True only when an image is set; the view can hide the navigation image otherwise.
        /// </summary>
        public bool HasNavImage => NavImageResource != null;
    }
}
