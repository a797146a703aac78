/*
 * A color set for drawing a ticket item. Each property starts from a theme color in CommonColor
 * and can be replaced one by one after construction.
 */
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Contracts.UserInterface.Style;

namespace Ralranor.App.Common.Models
{
    public class TicketItemColorsModel
    {
        /// <summary>
        /// Initializers run once per new instance. If a CommonColor member is reassigned later,
        /// models that already exist keep the value they copied.
        /// </summary>
        public IColor BackgroundColor { get; set; } = CommonColor.TicketItemBackground;
        /// <summary>
        /// The model offers two background colors; this one is kept apart from BackgroundColor so
        /// callers can choose either.
        /// </summary>
        public IColor HoldingBackgroundColor { get; set; } = CommonColor.TicketItemHoldingBackground;
        public IColor HeaderColor { get; set; } = CommonColor.TicketItemHeader;
        public IColor ValidSinceColor { get; set; } = CommonColor.TicketItemValidSince;
        public IColor PurchaseDateColor { get; set; } = CommonColor.TicketItemPurchaseDate;
        /// <summary>
        /// From, To and Via each come as a pair: a Desc color and a plain color.
        /// </summary>
        public IColor FromDescColor { get; set; } = CommonColor.TicketItemFromDesc;
        public IColor FromColor { get; set; } = CommonColor.TicketItemFrom;
        public IColor ToDescColor { get; set; } = CommonColor.TicketItemToDesc;
        public IColor ToColor { get; set; } = CommonColor.TicketItemTo;
        public IColor ViaDescColor { get; set; } = CommonColor.TicketItemViaDesc;
        public IColor ViaColor { get; set; } = CommonColor.TicketItemVia;
        public IColor SpatialValidityColor { get; set; } = CommonColor.TicketItemSpatialValidity;
        public IColor ValidFromColor { get; set; } = CommonColor.TicketItemValidFrom;
        public IColor ValidUntilColor { get; set; } = CommonColor.TicketItemValidUntil;
        public IColor ShadowColor { get; set; } = CommonColor.TicketItemShadow;
        /// <summary>
        /// Progress bar colors: a time color, then start and end colors for the foreground and for
        /// the background.
        /// </summary>
        public IColor ProgressBarTimeColor { get; set; } = CommonColor.TicketProgressBarValidTime;
        public IColor ProgressBarForegroundColorStart { get; set; } = CommonColor.TicketProgressBarValidStartForeground;
        public IColor ProgressBarForegroundColorEnd { get; set; } = CommonColor.TicketProgressBarValidEndForeground;
        public IColor ProgressBarBackgroundColorStart { get; set; } = CommonColor.TicketProgressBarValidStartBackground;
        public IColor ProgressBarBackgroundColorEnd { get; set; } = CommonColor.TicketProgressBarValidEndBackground;
        /// <summary>
        /// Unlike its neighbours, this default comes from the SingleTicketInfoImage theme entry and
        /// not from a TicketItem entry.
        /// </summary>
        public IColor InfoColor { get; set; } = CommonColor.SingleTicketInfoImage;
        public IColor IndicatorImageColor { get; set; } = CommonColor.TicketItemIndicatorImage;
    }
}
