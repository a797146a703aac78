/*
 * Defines the colours of a single ticket item: info and delete icons, and the header, start point,
 * validity, price level and combined tariff class and price labels, over the inherited background.
 */
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Common.Theme;

namespace Ralranor.App.Common.Models
{
    public class SingleTicketColorsModel : MenuItemColorsModel
    {
        public static SingleTicketColorsModel DEFAULT = new SingleTicketColorsModel();

        public IColor TicketInfoIconColor { get; set; } = CommonColor.SingleTicketInfoIcon;
        public IColor TicketDeleteIconColor { get; set; } = CommonColor.SingleTicketDeleteIcon;
        public IColor HeaderLabelColor { get; set; } = CommonColor.SingleTicketHeaderLabel;
        public IColor StartPointLabelColor { get; set; } = CommonColor.SingleTicketStartPointLabel;
        public IColor ValidityLabelColor { get; set; } = CommonColor.SingleTicketValidityLabel;
        public IColor PriceLevelLabelColor { get; set; } = CommonColor.SingleTicketPriceLevelLabel;
        public IColor TariffClassAndPriceLabelColor { get; set; } = CommonColor.SingleTicketTariffClassAndPriceLabel;

        /// <summary>
        /// Property initializers have already run, so each instance starts with the single-ticket
        /// palette and only the background is set here; DEFAULT shares one such instance.
        /// </summary>
        public SingleTicketColorsModel()
        {
            BackgroundColor = CommonColor.SingleTicketBackground;
        }
    }
}
