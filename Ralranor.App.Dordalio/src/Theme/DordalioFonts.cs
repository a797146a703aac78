/*
 * Sets up the app's font table by replacing Font entries inherited from CommonFonts with fixed
 * sizes and weights. The base CommonFonts constructor runs first, and then this constructor's body
 * overwrites each member it names. Any inherited member that is not assigned here keeps whatever
 * the base gave it. Each Font carries its own member name through nameof, a fixed size between 11
 * and 20, and usually a weight. A few entries also set a smaller fixed size or monospacing.
 */
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Theme;

namespace Ralranor.App.Dordalio.Theme
{
    public class DordalioFonts : CommonFonts
    {
        /// <summary>
        /// All work happens in this constructor, so an instance is complete only after it returns.
        /// Each call builds new Font objects, so two DordalioFonts instances do not share Font
        /// instances from here.
        /// </summary>
        public DordalioFonts()
        {
            // ButtonText, HeaderBold and NavigationTitle all use 17 SemiBold but are three
            // separate objects. Changing one of them leaves the others as they are.
            ButtonText = new Font
            {
                Name = nameof(ButtonText),
                FontSizeFixed = 17,
                FontWeight = FontWeight.SemiBold
            };
            Header = new Font
            {
                Name = nameof(Header),
                FontSizeFixed = 18,
                FontWeight = FontWeight.Regular
            };
            HeaderBigBold = new Font
            {
                Name = nameof(HeaderBigBold),
                FontSizeFixed = 20,
                FontWeight = FontWeight.SemiBold
            };
            HeaderBold = new Font
            {
                Name = nameof(HeaderBold),
                FontSizeFixed = 17,
                FontWeight = FontWeight.SemiBold
            };
            HeaderMedium = new Font
            {
                Name = nameof(HeaderMedium),
                FontSizeFixed = 18,
                FontWeight = FontWeight.Medium
            };
            NavigationButtonText = new Font
            {
                Name = nameof(NavigationButtonText),
                FontSizeFixed = 17,
                FontWeight = FontWeight.Bold
            };
            NavigationTitle = new Font
            {
                Name = nameof(NavigationTitle),
                FontSizeFixed = 17,
                FontWeight = FontWeight.SemiBold
            };
            // This is the only entry that sets no FontWeight, so its weight is whatever default
            // the Font type gives.
            TabCategoryButton = new Font
            {
                Name = nameof(TabCategoryButton),
                FontSizeFixed = 14
            };
            TextRegular = new Font
            {
                Name = nameof(TextRegular),
                FontSizeFixed = 17,
                FontWeight = FontWeight.Regular
            };
            TextRegularBold = new Font
            {
                Name = nameof(TextRegularBold),
                FontSizeFixed = 17,
                FontWeight = FontWeight.Bold
            };
            TextRegularMedium = new Font
            {
                Name = nameof(TextRegularMedium),
                FontSizeFixed = 13,
                FontWeight = FontWeight.Medium
            };
            TextSmall = new Font
            {
                Name = nameof(TextSmall),
                FontSizeFixed = 12,
                FontWeight = FontWeight.Regular
            };
            TextSmallBold = new Font
            {
                Name = nameof(TextSmallBold),
                FontSizeFixed = 12,
                FontWeight = FontWeight.Bold
            };
            TextSmallMedium = new Font
            {
                Name = nameof(TextSmallMedium),
                FontSizeFixed = 12,
                FontWeight = FontWeight.Medium
            };
            // TextSmallMonospaced and TicketItemValidSince are the only entries that set
            // IsMonoSpaced. All the others leave it at the Font default.
            TextSmallMonospaced = new Font
            {
                Name = nameof(TextSmallMonospaced),
                FontSizeFixed = 12,
                FontWeight = FontWeight.Regular,
                IsMonoSpaced = true
            };
            TextTiny = new Font
            {
                Name = nameof(TextTiny),
                FontSizeFixed = 11,
                FontWeight = FontWeight.Regular
            };
            TextTinyMedium = new Font
            {
                Name = nameof(TextTinyMedium),
                FontSizeFixed = 11,
                FontWeight = FontWeight.Medium
            };
            TextTitle = new Font
            {
                Name = nameof(TextTitle),
                FontSizeFixed = 20,
                FontWeight = FontWeight.SemiBold
            };
            // TicketHistoryItemHeader and TicketItemHeader are the only entries that set
            // FontSizeFixedSmall, pairing 20 with 17. Which of the two sizes is used is decided by
            // Font or its callers, not by this constructor.
            TicketHistoryItemHeader = new Font
            {
                Name = nameof(TicketHistoryItemHeader),
                FontSizeFixed = 20,
                FontSizeFixedSmall = 17,
                FontWeight = FontWeight.Bold
            };
            TicketItemFrom = new Font
            {
                Name = nameof(TicketItemFrom),
                FontSizeFixed = 12,
                FontWeight = FontWeight.Regular
            };
            TicketItemFromDescription = new Font
            {
                Name = nameof(TicketItemFromDescription),
                FontSizeFixed = 12,
                FontWeight = FontWeight.Bold
            };
            TicketItemHeader = new Font
            {
                Name = nameof(TicketItemHeader),
                FontSizeFixed = 20,
                FontSizeFixedSmall = 17,
                FontWeight = FontWeight.Bold
            };
            TicketItemPurchaseDate = new Font
            {
                Name = nameof(TicketItemPurchaseDate),
                FontSizeFixed = 12,
                FontWeight = FontWeight.Medium
            };
            TicketItemValidFrom = new Font
            {
                Name = nameof(TicketItemValidFrom),
                FontSizeFixed = 12,
                FontWeight = FontWeight.Regular
            };
            // Shares size 12 and Regular weight with TicketItemValidFrom and TicketItemValidUntil,
            // and differs from them only by IsMonoSpaced.
            TicketItemValidSince = new Font
            {
                Name = nameof(TicketItemValidSince),
                FontSizeFixed = 12,
                FontWeight = FontWeight.Regular,
                IsMonoSpaced = true
            };
            TicketItemValidUntil = new Font
            {
                Name = nameof(TicketItemValidUntil),
                FontSizeFixed = 12,
                FontWeight = FontWeight.Regular
            };
        }        
    }
}
