/*
 * Models an account user's profile and gives it value equality. Equals checks the type and both
 * names, then defers to EqualsWithoutName for the other fields and the address list. GetHashCode
 * mixes the same fields in a fixed order, and Email takes part in neither. ReplaceAdresses swaps
 * the whole address collection in one assignment.
 */
namespace Ralranor.App.Module.Ticketing.TicketingService.Models.Account
{
    using Ralranor.App.Module.Ticketing.Contracts.Common;
    using Ralranor.App.Module.Ticketing.Contracts.User;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Every property is publicly settable and is read by Equals and GetHashCode. Changing one on
    /// an instance used as a dictionary key or hash set item leaves it filed under its old hash.
    /// </summary>
    public class User : IUser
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
        public string Email { get; set; }

        /// <inheritdoc/>
        public string Addition { get; set; }

        public override bool Equals(object obj)
        {
            // The type test runs first, so a non-User argument, null included, returns false
            // before any name is read.
            return obj is User user &&
                   this.EqualsWithoutName(obj) &&
                   FirstName == user.FirstName &&
                   LastName == user.LastName;
        }

        /// <summary>
        /// Compares everything but Email, FirstName and LastName. Null Addresses count as an empty
        /// list, as in GetHashCode, and addresses are compared in order, so the same addresses in
        /// another order count as different.
        /// </summary>
        public bool EqualsWithoutName(object obj)
        {
            if (obj is User user)
            {
                // Null and empty collections both count as zero here, so a null list and an empty
                // list pass this check.
                bool sameSize = (Addresses?.Count ?? 0) == (user.Addresses?.Count ?? 0);

                // Starts true only when both lists are empty, because the loop then runs no step
                // and cannot set the flag. For non-empty lists it starts false.
                bool sameAddresses = (Addresses?.Count ?? 0) == 0 && (user.Addresses?.Count ?? 0) == 0 ? true : false;
                if (sameSize)
                {
                    // The bound uses this instance's count. sameSize guarantees the other list has
                    // as many items, so its index stays in range. With unequal sizes the loop is
                    // skipped and the flag stays false.
                    for (int i = 0; i < (this.Addresses?.Count ?? 0); i++)
                    {
                        var addressLeft = this.Addresses[i];
                        var addressRight = user.Addresses[i];

                        // Items are paired by position. For example, lists [A, B] and [A, C] set
                        // the flag true at index 0, then false with a break at index 1.
                        if (addressLeft.Equals(addressRight) == false)
                        {
                            sameAddresses = false;
                            break;
                        }

                        sameAddresses = true;
                    }
                }

                return PhoneNumber == user.PhoneNumber &&
                   EqualityComparer<DateTime?>.Default.Equals(BirthDate, user.BirthDate) &&
                   SocialPassNumber == user.SocialPassNumber &&
                   ApprenticeCardNumber == user.ApprenticeCardNumber &&
                   CustomerNumber == user.CustomerNumber &&
                   Gender == user.Gender &&
                   Addition == user.Addition &&
                   sameSize &&
                   sameAddresses &&
                   EqualityComparer<DateTime?>.Default.Equals(DataProtectionRulesAcceptanceDate, user.DataProtectionRulesAcceptanceDate) &&
                   EqualityComparer<bool?>.Default.Equals(DataProtectionRulesAccepted, user.DataProtectionRulesAccepted) &&
                   EqualityComparer<DateTime?>.Default.Equals(GeneralTermsAndConditionsAcceptanceDate, user.GeneralTermsAndConditionsAcceptanceDate) &&
                   EqualityComparer<bool?>.Default.Equals(GeneralTermsAndConditionsAccepted, user.GeneralTermsAndConditionsAccepted) &&
                   EqualityComparer<DateTime?>.Default.Equals(MarketingByMailAcceptanceDate, user.MarketingByMailAcceptanceDate) &&
                   EqualityComparer<bool?>.Default.Equals(MarketingByMailAccepted, user.MarketingByMailAccepted);
            }

            return false;
        }

        /// <summary>
        /// Mixes in FirstName, LastName and Addresses, which Equals compares, the collection element
        /// by element in order, so users equal by address contents hash alike; Email
        /// is left out as in Equals. Arithmetic wraps under the default unchecked context.
        /// </summary>
        public override int GetHashCode()
        {
            // Starts from a fixed seed, then for each field multiplies by the same constant and
            // adds that field's hash. A null string or empty nullable adds 0 through
            // EqualityComparer.Default.
            int hashCode = -1406495053;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(PhoneNumber);
            hashCode = hashCode * -1521134295 + EqualityComparer<DateTime?>.Default.GetHashCode(BirthDate);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(SocialPassNumber);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(ApprenticeCardNumber);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(CustomerNumber);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(FirstName);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(LastName);
            // A null Gender skips the step entirely rather than adding 0, so the chain has one
            // multiplication fewer than for a user with any Gender set.
            hashCode = Gender == null ? hashCode : hashCode * -1521134295 + EqualityComparer<Gender>.Default.GetHashCode(Gender.Value);
            if (Addresses != null)
            {
                foreach (var address in Addresses)
                {
                    // Each item is mixed in after a multiplication, so reordering the same
                    // addresses changes the hash, matching the positional comparison in
                    // EqualsWithoutName.
                    hashCode = hashCode * -1521134295 + EqualityComparer<IAddress>.Default.GetHashCode(address);
                }
            }
            hashCode = hashCode * -1521134295 + EqualityComparer<DateTime?>.Default.GetHashCode(DataProtectionRulesAcceptanceDate);
            hashCode = hashCode * -1521134295 + EqualityComparer<bool?>.Default.GetHashCode(DataProtectionRulesAccepted);
            hashCode = hashCode * -1521134295 + EqualityComparer<DateTime?>.Default.GetHashCode(GeneralTermsAndConditionsAcceptanceDate);
            hashCode = hashCode * -1521134295 + EqualityComparer<bool?>.Default.GetHashCode(GeneralTermsAndConditionsAccepted);
            hashCode = hashCode * -1521134295 + EqualityComparer<DateTime?>.Default.GetHashCode(MarketingByMailAcceptanceDate);
            hashCode = hashCode * -1521134295 + EqualityComparer<bool?>.Default.GetHashCode(MarketingByMailAccepted);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Addition);
            return hashCode;
        }

        /// <summary>
        /// Stores the given collection reference as is. A null argument is accepted, and Equals and
        /// GetHashCode then treat it as an empty list.
        /// </summary>
        public void ReplaceAdresses(ReadOnlyCollection<IAddress> newAddresses)
        {
            this.Addresses = newAddresses;
        }
    }
}
