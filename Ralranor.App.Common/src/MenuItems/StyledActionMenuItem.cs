using Ralranor.App.Common.Models;
using Ralranor.App.Common.Theme;

namespace Ralranor.App.Common.MenuItems
{
    /// <summary>
    /// Zur Darstellung einer ActionButtonItem Komponente
    /// </summary>
    public class StyledActionMenuItem : StyledSimpleButtonMenuItem
    {
        /// <summary>
        /// Erstellt ein neues leeres <see cref="StyledActionMenuItem"/> Objekt.
        /// </summary>
        public StyledActionMenuItem(ButtonItemColorsModel colors = null) : base(colors)
        {
        }
    }
}
