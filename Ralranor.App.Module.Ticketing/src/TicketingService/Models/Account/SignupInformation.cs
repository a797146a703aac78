/*
 * Holds the data a new account is registered with: contact and personal details, addresses, login
 * password, token and registration code, and the acceptance flags and dates for data protection
 * rules, general terms and marketing mail. It is a settable property bag that checks nothing. Each
 * flag is nullable, so an unset flag stays distinct from false, and a date may be set without its
 * flag or the other way round.
 */
namespace Ralranor.App.Module.Ticketing.TicketingService.Models.Account
{
    using Ralranor.App.Module.Ticketing.Contracts.Common;
    using Ralranor.App.Module.Ticketing.Contracts.User;
    using System;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Unlike User, it carries Password, Token and RegistrationCode and overrides no equality, so
    /// two instances compare by reference.
    /// </summary>
    public class SignupInformation : ISignupInformation
    {
        /// <inheritdoc/>
        public string PhoneNumber { get; set; }

        /// <inheritdoc/>
        public DateTime? BirthDate { get; set; }

        /// <inheritdoc/>
        public string SocialPassNumber { get; set; }

        /// <inheritdoc/>
        public string ApprenticeCardNumber { get; set; }

        /// <inheritdoc/>
        public string CustomerNumber { get; set; }

        /// <inheritdoc/>
        public string FirstName { get; set; }

        /// <inheritdoc/>
        public string LastName { get; set; }

        /// <inheritdoc/>
        public ReadOnlyCollection<IAddress> Addresses { get; set; }

        /// <inheritdoc/>
        public Gender? Gender { get; set; }

        /// <inheritdoc/>
        public string Email { get; set; }

        /// <inheritdoc/>
        public string Password { get; set; }

        /// <inheritdoc/>
        public string Token { get; set; }

        /// <inheritdoc/>
        public DateTime? DataProtectionRulesAcceptanceDate { get; set; }

        /// <inheritdoc/>
        public bool? DataProtectionRulesAccepted { get; set; }

        /// <inheritdoc/>
        public DateTime? GeneralTermsAndConditionsAcceptanceDate { get; set; }

        /// <inheritdoc/>
        public bool? GeneralTermsAndConditionsAccepted { get; set; }

        /// <inheritdoc/>
        public DateTime? MarketingByMailAcceptanceDate { get; set; }

        /// <inheritdoc/>
        public bool? MarketingByMailAccepted { get; set; }

        /// <inheritdoc/>
        public string RegistrationCode { get; set; }

        /// <inheritdoc/>
        public string Addition { get; set; }
    }
}
