/*
 * Supplies default font definitions for the IFonts contract, one Font object per named text role,
 * which derived themes inherit and may replace. Each property starts as a new Font whose Name is
 * the property's own name and whose fixed size is 17. The one exception is
 * ConnectionsNextPrevButton, at size 12 with Roman weight. Properties are virtual with protected
 * setters, so a subclass can override a property or assign a different Font in its constructor.
 * The initializers here run before any derived constructor body, so such assignments replace them.
 */
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Theme;

namespace Ralranor.App.Common.Theme
{
    /// <summary>
    /// Abstract, so only a concrete subclass can be handed out as IFonts. Because these are
    /// instance initializers, every subclass instance gets its own fresh Font objects rather than
    /// sharing them.
    /// </summary>
    public abstract class CommonFonts : IFonts
    {

        /// <summary>
        /// Using nameof keeps Name equal to the property name even when the property is renamed, so
        /// the two cannot drift apart.
        /// </summary>
        public virtual IFont ButtonText { get; protected set; } = new Font
        {
            Name = nameof(ButtonText),
            FontSizeFixed = 17,
        };
        /// <summary>
        /// The only entry whose size is not 17 and the only one that sets FontWeight; every other
        /// property leaves FontWeight at the Font default.
        /// </summary>
        public virtual IFont ConnectionsNextPrevButton { get; protected set; } = new Font
        {
            Name = nameof(ConnectionsNextPrevButton),
            FontSizeFixed = 12,
            FontWeight = FontWeight.Roman
        };
        public virtual IFont Header { get; protected set; } = new Font
        {
            Name = nameof(Header),
            FontSizeFixed = 17,
        };
        /// <summary>
        /// Differs from Header only by Name. A subclass that wants a heavier or larger variant sets
        /// it by overriding or reassigning this property.
        /// </summary>
        public virtual IFont HeaderBigBold { get; protected set; } = new Font
        {
            Name = nameof(HeaderBigBold),
            FontSizeFixed = 17,
        };
        public virtual IFont HeaderBold { get; protected set; } = new Font
        {
            Name = nameof(HeaderBold),
            FontSizeFixed = 17,
        };
        public virtual IFont HeaderMedium { get; protected set; } = new Font
        {
            Name = nameof(HeaderMedium),
            FontSizeFixed = 17,
        };
        public virtual IFont NavigationButtonText { get; protected set; } = new Font
        {
            Name = nameof(NavigationButtonText),
            FontSizeFixed = 17,
        };
        public virtual IFont NavigationTitle { get; protected set; } = new Font
        {
            Name = nameof(NavigationTitle),
            FontSizeFixed = 17,
        };
        public virtual IFont TabCategoryButton { get; protected set; } = new Font
        {
            Name = nameof(TabCategoryButton),
            FontSizeFixed = 17,
        };
        /// <summary>
        /// TextRegular, TextSmall and TextTiny share the same fixed size of 17, so any size steps
        /// between them come only from subclasses.
        /// </summary>
        public virtual IFont TextRegular { get; protected set; } = new Font
        {
            Name = nameof(TextRegular),
            FontSizeFixed = 17,
        };
        public virtual IFont TextRegularBold { get; protected set; } = new Font
        {
            Name = nameof(TextRegularBold),
            FontSizeFixed = 17,
        };
        public virtual IFont TextRegularMedium { get; protected set; } = new Font
        {
            Name = nameof(TextRegularMedium),
            FontSizeFixed = 17,
        };
        public virtual IFont TextSmall { get; protected set; } = new Font
        {
            Name = nameof(TextSmall),
            FontSizeFixed = 17,
        };
        public virtual IFont TextSmallBold { get; protected set; } = new Font
        {
            Name = nameof(TextSmallBold),
            FontSizeFixed = 17,
        };
        public virtual IFont TextSmallMedium { get; protected set; } = new Font
        {
            Name = nameof(TextSmallMedium),
            FontSizeFixed = 17,
        };
        /// <summary>
        /// Like TextSmall, this initializer sets only Name and FontSizeFixed.
        /// </summary>
        public virtual IFont TextSmallMonospaced { get; protected set; } = new Font
        {
            Name = nameof(TextSmallMonospaced),
            FontSizeFixed = 17,
        };
        public virtual IFont TextTiny { get; protected set; } = new Font
        {
            Name = nameof(TextTiny),
            FontSizeFixed = 17,
        };
        public virtual IFont TextTinyMedium { get; protected set; } = new Font
        {
            Name = nameof(TextTinyMedium),
            FontSizeFixed = 17,
        };
        public virtual IFont TextTitle { get; protected set; } = new Font
        {
            Name = nameof(TextTitle),
            FontSizeFixed = 17,
        };
        /// <summary>
        /// The ticket history and ticket item entries below follow the same pattern. Each is a
        /// separate Font instance, so changing one through a subclass leaves the others unchanged.
        /// </summary>
        public virtual IFont TicketHistoryGroupHeader { get; protected set; } = new Font
        {
            Name = nameof(TicketHistoryGroupHeader),
            FontSizeFixed = 17,
        };
        public virtual IFont TicketHistoryItemHeader { get; protected set; } = new Font
        {
            Name = nameof(TicketHistoryItemHeader),
            FontSizeFixed = 17,
        };
        public virtual IFont TicketItemFrom { get; protected set; } = new Font
        {
            Name = nameof(TicketItemFrom),
            FontSizeFixed = 17,
        };
        public virtual IFont TicketItemFromDescription { get; protected set; } = new Font
        {
            Name = nameof(TicketItemFromDescription),
            FontSizeFixed = 17,
        };
        public virtual IFont TicketItemHeader { get; protected set; } = new Font
        {
            Name = nameof(TicketItemHeader),
            FontSizeFixed = 17,
        };
        public virtual IFont TicketItemPurchaseDate { get; protected set; } = new Font
        {
            Name = nameof(TicketItemPurchaseDate),
            FontSizeFixed = 17,
        };
        public virtual IFont TicketItemSpatialValidity { get; protected set; } = new Font
        {
            Name = nameof(TicketItemSpatialValidity),
            FontSizeFixed = 17,
        };
        public virtual IFont TicketItemTo { get; protected set; } = new Font
        {
            Name = nameof(TicketItemTo),
            FontSizeFixed = 17,
        };
        public virtual IFont TicketItemToDescription { get; protected set; } = new Font
        {
            Name = nameof(TicketItemToDescription),
            FontSizeFixed = 17,
        };
        public virtual IFont TicketItemValidFrom { get; protected set; } = new Font
        {
            Name = nameof(TicketItemValidFrom),
            FontSizeFixed = 17,
        };
        public virtual IFont TicketItemValidSince { get; protected set; } = new Font
        {
            Name = nameof(TicketItemValidSince),
            FontSizeFixed = 17,
        };
        public virtual IFont TicketItemValidUntil { get; protected set; } = new Font
        {
            Name = nameof(TicketItemValidUntil),
            FontSizeFixed = 17,
        };
        public virtual IFont TicketItemVia { get; protected set; } = new Font
        {
            Name = nameof(TicketItemVia),
            FontSizeFixed = 17,
        };
        /// <summary>
        /// Name strings are unique across the class because each comes from its own property name.
        /// </summary>
        public virtual IFont TicketItemViaDescription { get; protected set; } = new Font
        {
            Name = nameof(TicketItemViaDescription),
            FontSizeFixed = 17,
        };
    }
}
