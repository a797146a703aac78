/*
 * Display settings for one connection entry: time formats, ticket texts and icons.
 */
using Ralranor.App.Core.Contracts.UserInterface.Style;


namespace Ralranor.App.Common.Enquiry.Configs
{
	public class ConnectionModelConfig
	{
        public string DefaultTimeFormat { get; set; } = "HH:mm";
        /// <summary>
        /// A TimeSpan custom format needs the colon escaped; a duration of 1 hour 5 minutes comes
        /// out as "01:05".
        /// </summary>
        public string DurationTimeFormat { get; set; } = @"hh\:mm";

        public ConnectionModelConfig()
        {
            ShowInfoIfNoProductsAvailable = false;
        }

        public string NoTicketsAvailableText { get; set; }
        public string BuyTicketsString { get; set; }

        // Shall the "No Tickets Availabe" - Text be shown for entries without Tickets?
        public bool ShowInfoIfNoProductsAvailable { get; set; }

        public IImage ShoppingCartImage { get; set; }
        public IImage InfoImage { get; set; }
	}
}
