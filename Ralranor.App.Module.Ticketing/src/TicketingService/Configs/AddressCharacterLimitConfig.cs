namespace Ralranor.App.Module.Ticketing.TicketingService.Configs
{
    /// <summary>
    /// Upper bounds on address field lengths, one per field, counted in characters.
    /// </summary>
    public class AddressCharacterLimitConfig
    {
        /// <summary>
        /// Gets or sets the max character count of a company name.
        /// </summary>
        public int CompanyName { get; set; }

        /// <summary>
        /// Gets or sets the max character count of a first name.
        /// </summary>
        public int FirstName { get; set; }

        /// <summary>
        /// Gets or sets the max character count of a last name.
        /// </summary>
        public int LastName { get; set; }

        /// <summary>
        /// Gets or sets the max character count of an email address.
        /// </summary>
        public int InvoiceEmail { get; set; }

        /// <summary>
        /// Gets or sets the max character count of a street.
        /// </summary>
        public int Street { get; set; }

        /// <summary>
        /// Gets or sets the max character count of a house number.
        /// </summary>
        public int HouseNumber { get; set; }

        /// <summary>
        /// Gets or sets the max character count of a house number addition.
        /// </summary>
        public int HouseNumberAddition { get; set; }

        /// <summary>
        /// Gets or sets the max character count of a zip.
        /// </summary>
        public int Zip { get; set; }

        /// <summary>
        /// Gets or sets the max character count of a city.
        /// </summary>
        public int City { get; set; }
    }
}
