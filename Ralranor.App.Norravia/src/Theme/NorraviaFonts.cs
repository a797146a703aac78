/*
 * Sets up the Norravia app's fonts by assigning the font properties it inherits from CommonFonts.
 * Every assignment happens in the constructor, so each instance holds these values once it is
 * built. Each Font has a name that matches its property, a fixed size and, in all but one case, a
 * weight.
 */
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Theme;
using Ralranor.App.Common.Theme;

namespace Ralranor.App.Norravia.Theme
{
    public class NorraviaFonts : CommonFonts
    {
        /// <summary>
        /// The CommonFonts constructor runs first, so these assignments replace any values it set
        /// for the same properties. Properties not assigned here keep whatever the base class gives
        /// them.
        /// </summary>
        public NorraviaFonts()
        {
            ButtonText = new Font() { Name = "ButtonText", FontSizeFixed = 17, FontWeight = FontWeight.Bold };

            Header = new Font() { Name = "Header", FontSizeFixed = 18, FontWeight = FontWeight.Regular };

            HeaderBigBold = new Font() { Name = "HeaderBigBold", FontSizeFixed = 20, FontWeight = FontWeight.Bold };

            HeaderBold = new Font() { Name = "HeaderBold", FontSizeFixed = 18, FontWeight = FontWeight.Bold };

            HeaderMedium = new Font() { Name = "HeaderMedium", FontSizeFixed = 18, FontWeight = FontWeight.Medium };

            NavigationButtonText = new Font() { Name = "NavigationButtonText", FontSizeFixed = 16, FontWeight = FontWeight.Regular };

            NavigationTitle = new Font() { Name = "NavigationTitle", FontSizeFixed = 16, FontWeight = FontWeight.Regular };

            // This is the only entry without a FontWeight, so its weight is whatever Font defaults
            // to.
            TabCategoryButton = new Font() { Name = "TabCategoryButton", FontSizeFixed = 14 };

            TextRegular = new Font() { Name = "TextRegular", FontSizeFixed = 16, FontWeight = FontWeight.Regular };

            TextRegularBold = new Font() { Name = "TextRegularBold", FontSizeFixed = 16, FontWeight = FontWeight.Bold };

            TextRegularMedium = new Font() { Name = "TextRegularMedium", FontSizeFixed = 16, FontWeight = FontWeight.Medium };

            TextSmall = new Font() { Name = "TextSmall", FontSizeFixed = 12, FontWeight = FontWeight.Regular };

            // Sizes in the small group differ by weight: 12 for regular, 13 for bold and 14 for
            // medium. Each one has to be changed on its own.
            TextSmallBold = new Font() { Name = "TextSmallBold", FontSizeFixed = 13, FontWeight = FontWeight.Bold };

            TextSmallMedium = new Font() { Name = "TextSmallMedium", FontSizeFixed = 14, FontWeight = FontWeight.Medium };

            // This has the same size and weight as TextSmall. Only IsMonoSpaced differs.
            TextSmallMonospaced = new Font() { Name = "TextSmallMonospaced", FontSizeFixed = 12, FontWeight = FontWeight.Regular, IsMonoSpaced = true };

            TextTiny = new Font() { Name = "TextTiny", FontSizeFixed = 11, FontWeight = FontWeight.Regular };

            TextTinyMedium = new Font() { Name = "TextTinyMedium", FontSizeFixed = 11, FontWeight = FontWeight.Medium };

            TextTitle = new Font() { Name = "TextTitle", FontSizeFixed = 24, FontWeight = FontWeight.Bold };

            TicketHistoryGroupHeader = new Font() { Name = "TicketHistoryGroupHeader", FontSizeFixed = 14, FontWeight = FontWeight.Bold };

            // This sets FontSizeFixedSmall to 18 alongside FontSizeFixed 24. TicketItemHeader
            // below uses the same pair.
            TicketHistoryItemHeader = new Font() { Name = "TicketHistoryItemHeader", FontSizeFixed = 24, FontSizeFixedSmall = 18, FontWeight = FontWeight.Bold };

            TicketItemHeader = new Font() { Name = "TicketItemHeader", FontSizeFixed = 24, FontSizeFixedSmall = 18, FontWeight = FontWeight.Bold };
        }
    }
}
