/*
 * Theme contract listing named IFont slots, one for each UI text role: buttons, headers,
 * navigation, body text in several sizes and weights, and ticket history and ticket item fields.
 * Implementations supply a font for every getter.
 */
using Ralranor.App.Core.Contracts.UserInterface.Style;

namespace Ralranor.App.Common.Theme
{
    /// <summary>
    /// Interface, which specifies fonts for app theming.
    /// </summary>
    public interface IFonts
    {
        IFont ButtonText { get; }
        IFont ConnectionsNextPrevButton { get; }
        IFont Header { get; }
        IFont HeaderBigBold { get; }
        IFont HeaderBold { get; }
        IFont HeaderMedium { get; }
        IFont NavigationButtonText { get; }
        IFont NavigationTitle { get; }
        IFont TabCategoryButton { get; }

        /// <summary>
        /// Regular-size body text in plain, bold and medium weights.
        /// </summary>
        IFont TextRegular { get; }
        IFont TextRegularBold { get; }
        IFont TextRegularMedium { get; }

        /// <summary>
        /// Small-size text, including a monospaced variant.
        /// </summary>
        IFont TextSmall { get; }
        IFont TextSmallBold { get; }
        IFont TextSmallMedium { get; }
        IFont TextSmallMonospaced { get; }

        IFont TextTiny { get; }
        IFont TextTinyMedium { get; }

        IFont TextTitle { get; }

        IFont TicketHistoryGroupHeader { get; }
        IFont TicketHistoryItemHeader { get; }

        /// <summary>
        /// Ticket item fonts, one for each displayed field, such as route endpoints, via, validity
        /// times and purchase date.
        /// </summary>
        IFont TicketItemFrom { get; }
        IFont TicketItemFromDescription { get; }
        IFont TicketItemHeader { get; }
        IFont TicketItemPurchaseDate { get; }
        IFont TicketItemSpatialValidity { get; }
        IFont TicketItemTo { get; }
        IFont TicketItemToDescription { get; }
        IFont TicketItemValidFrom { get; }
        IFont TicketItemValidSince { get; }
        IFont TicketItemValidUntil { get; }
        IFont TicketItemVia { get; }
        IFont TicketItemViaDescription { get; }
    }
}
