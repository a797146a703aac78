/*
 * Supplies Valravel's font set: the constructor runs after the DordalioFonts base constructor and
 * reassigns some of its fonts, and an instance is registered as the IFonts singleton during
 * container setup after Dordalio's registration.
 */
using Ralranor.App.Core.Theme;
using Ralranor.App.Dordalio.Theme;

namespace Ralranor.App.Valravel.Theme
{
    public class ValravelFonts : DordalioFonts
    {
        /// <summary>
        /// Overrides only these five fonts; every other font keeps its Dordalio value. All sizes
        /// are fixed rather than scaled.
        /// </summary>
        public ValravelFonts()
        {
            // Only the button text is bold; the other four are Medium, with sizes falling from 18
            // to 11.
            this.ButtonText = new Font() { Name = "ButtonText", FontSizeFixed = 17, FontWeight = Core.Contracts.UserInterface.Style.FontWeight.Bold };
            this.HeaderMedium = new Font() { Name = "HeaderMedium", FontSizeFixed = 18, FontWeight = Core.Contracts.UserInterface.Style.FontWeight.Medium };
            this.TextRegularMedium = new Font() { Name = "TextRegularMedium", FontSizeFixed = 13, FontWeight = Core.Contracts.UserInterface.Style.FontWeight.Medium };
            this.TextSmallMedium = new Font() { Name = "TextSmallMedium", FontSizeFixed = 12, FontWeight = Core.Contracts.UserInterface.Style.FontWeight.Medium };
            this.TextTinyMedium = new Font() { Name = "TextTinyMedium", FontSizeFixed = 11, FontWeight = Core.Contracts.UserInterface.Style.FontWeight.Medium };
        }
    }
}
