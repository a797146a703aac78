/*
 * The user's profile: phone and card numbers, customer number, name, addresses, optional birth
 * date and gender, and the consents to data protection rules, terms and conditions and marketing
 * by mail. Each consent pairs a nullable flag with a nullable acceptance date.
 */
using System;
using System.Collections.ObjectModel;
using Ralranor.App.Module.Ticketing.Contracts.Common;

namespace Ralranor.App.Module.Ticketing.Contracts.User
{
    public interface IUser
    {
        string PhoneNumber { get; }

        DateTime? BirthDate { get; }

        string SocialPassNumber { get; }

        string ApprenticeCardNumber { get; }

        string CustomerNumber { get; }

        /// <summary>
        /// Accounts first name in plain text.
        /// </summary>
        string FirstName { get; }

        /// <summary>
        /// Accounts last name in plain text.
        /// </summary>
        string LastName { get; }

        /// <summary>
        /// Exposed read-only, so callers cannot add or remove addresses through this property.
        /// </summary>
        ReadOnlyCollection<IAddress> Addresses { get; }

        Gender? Gender { get; }

        DateTime? DataProtectionRulesAcceptanceDate { get; }

        bool? DataProtectionRulesAccepted { get; }

        DateTime? GeneralTermsAndConditionsAcceptanceDate { get; }

        bool? GeneralTermsAndConditionsAccepted { get; }

        DateTime? MarketingByMailAcceptanceDate { get; }

        bool? MarketingByMailAccepted { get; }

        string Addition { get; }
    }
}
