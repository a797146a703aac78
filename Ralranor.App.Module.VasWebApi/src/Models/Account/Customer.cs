using System;
using System.Collections.Generic;

namespace Ralranor.App.Module.VasWebApi.Models.Account
{
    public class Customer
    {
        /// <summary>
        /// OPTIONAL: Kundennummer des Users (optional)
        /// </summary>
        public string CustomerNumber { get; set; }

        /// <summary>
        /// E-Mail-Adresse
        /// </summary>
		public string EMail { get; set; }

        /// <summary>
        /// Geburtsdatum (optional)
        /// </summary>
		public DateTime? BirthDate { get; set; }

        /// <summary>
        /// Anrede
        /// </summary>
		public string Salutation { get; set; }

        /// <summary>
        /// Vorname
        /// </summary>
		public string Firstname { get; set; }

        /// <summary>
        /// Nachname
        /// </summary>
		public string Lastname { get; set; }

        /// <summary>
        /// Telefonnummer (optional)
        /// </summary>
		public string Telephone { get; set; }

        /// <summary>
        /// Land (optional)
        /// </summary>
		public string Country { get; set; }

        /// <summary>
        /// Anzeigename im Contentbereich
        /// </summary>
		public string ScreenName
        {
            get
            {
                // A null part concatenates as an empty string. Firstname "A" with Lastname null
                // gives "A ", and both null give " ", never null.
                return Firstname + " " + Lastname;
            }
        }

        /// <summary>
        /// Partner-Kennwort (optional)
        /// </summary>
		public string ExternalPassword { get; set; }

        /// <summary>
        /// Externe Registrierungsnummer (optional)
        /// </summary>
		public string ExternalRegistrationNumber { get; set; }

        /// <summary>
        /// Datenschutzbestimmungen Akzeptanz-Datum (optional)
        /// </summary>
		public DateTime? DataProtectionRulesAcceptanceDate { get; set; }

        /// <summary>
        /// Datenschutzbestimmungen Akzeptanz-Status (optional)
        /// </summary>
		public bool? DataProtectionRulesAccepted { get; set; }

        /// <summary>
        /// AGB Akzeptanz-Datum (optional)
        /// </summary>
		public DateTime? GeneralTermsAndConditionsAcceptanceDate { get; set; }

        /// <summary>
        /// AGB Akzeptanz-Status (optional)
        /// </summary>
		public bool? GeneralTermsAndConditionsAccepted { get; set; }

        /// <summary>
        /// Marketinginformation-Akzeptanz-Datum (optional)
        /// </summary>
		public DateTime? MarketingByMailAcceptanceDate { get; set; }

        /// <summary>
        /// Marketinginformation-Akzeptanz-Status (optional)
        /// </summary>
		public bool? MarketingByMailAccepted { get; set; }

        /// <summary>
        /// Social pass number
        /// </summary>
		public string SocialPassNumber { get; set; }

        /// <summary>
        /// A number that certifies that the customer is a pupil or apprentice
        /// </summary>
		public string ApprenticeCardNumber { get; set; }

        /// <summary>
        /// When an externalregistration number is given, the customer is validated against this gender. If the values are different the whole registration request is returned with a specific statuscode.
        /// </summary>
		public Gender? Gender { get; set; }

        /// <summary>
        /// Füge eine alphanumerische Zahl (1-16 Zeichen lang) hinzu damit man verschiedene Benutzer mit den selben Stammdaten erstellen kann
        /// </summary>
		public string Addition { get; set; }

        /// <summary>
        /// Not part of Equals or GetHashCode.
        /// </summary>
        public IEnumerable<Address> Adresses { get; set; }

        /// <summary>
        /// Equality covers contact, identity, external-registration and consent fields only.
        /// SocialPassNumber, ApprenticeCardNumber, Gender and Adresses are ignored, so records
        /// differing only there compare equal. Any field added here must also be hashed in
        /// GetHashCode, or equal records could hash differently.
        /// </summary>
        public override bool Equals(object obj)
        {
            // Instances of derived types also pass this cast; a null or non-Customer argument
            // yields false.
            var customer = obj as Customer;
            // DateTime equality compares ticks only, so a UTC and a local date with the same ticks
            // count as equal.
            return customer != null &&
                   CustomerNumber == customer.CustomerNumber &&
                   EMail == customer.EMail &&
                   BirthDate == customer.BirthDate &&
                   Salutation == customer.Salutation &&
                   Firstname == customer.Firstname &&
                   Lastname == customer.Lastname &&
                   Telephone == customer.Telephone &&
                   Country == customer.Country &&
                   ScreenName == customer.ScreenName &&
                   ExternalPassword == customer.ExternalPassword &&
                   Addition == customer.Addition &&
                   ExternalRegistrationNumber == customer.ExternalRegistrationNumber &&
                   EqualityComparer<DateTime?>.Default.Equals(DataProtectionRulesAcceptanceDate, customer.DataProtectionRulesAcceptanceDate) &&
                   EqualityComparer<bool?>.Default.Equals(DataProtectionRulesAccepted, customer.DataProtectionRulesAccepted) &&
                   EqualityComparer<DateTime?>.Default.Equals(GeneralTermsAndConditionsAcceptanceDate, customer.GeneralTermsAndConditionsAcceptanceDate) &&
                   EqualityComparer<bool?>.Default.Equals(GeneralTermsAndConditionsAccepted, customer.GeneralTermsAndConditionsAccepted) &&
                   EqualityComparer<DateTime?>.Default.Equals(MarketingByMailAcceptanceDate, customer.MarketingByMailAcceptanceDate) &&
                   EqualityComparer<bool?>.Default.Equals(MarketingByMailAccepted, customer.MarketingByMailAccepted);
        }

        /// <summary>
        /// Every property in the hash is settable, so changing one after the record is stored in a
        /// HashSet or used as a Dictionary key leaves it under a stale hash, where lookups no
        /// longer find it.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = 391741724;
            // The multiplications are meant to wrap on overflow; under checked arithmetic they
            // would throw.
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(CustomerNumber);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(EMail);
            // A BirthDate without a value hashes to 0, matching Equals, where two missing dates
            // are equal.
            hashCode = hashCode * -1521134295 + BirthDate.GetHashCode();
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Salutation);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Firstname);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Lastname);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Telephone);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Country);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(ScreenName);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(ExternalPassword);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(ExternalRegistrationNumber);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Addition);
            hashCode = hashCode * -1521134295 + EqualityComparer<DateTime?>.Default.GetHashCode(DataProtectionRulesAcceptanceDate);
            hashCode = hashCode * -1521134295 + EqualityComparer<bool?>.Default.GetHashCode(DataProtectionRulesAccepted);
            hashCode = hashCode * -1521134295 + EqualityComparer<DateTime?>.Default.GetHashCode(GeneralTermsAndConditionsAcceptanceDate);
            hashCode = hashCode * -1521134295 + EqualityComparer<bool?>.Default.GetHashCode(GeneralTermsAndConditionsAccepted);
            hashCode = hashCode * -1521134295 + EqualityComparer<DateTime?>.Default.GetHashCode(MarketingByMailAcceptanceDate);
            hashCode = hashCode * -1521134295 + EqualityComparer<bool?>.Default.GetHashCode(MarketingByMailAccepted);
            return hashCode;
        }

        public static bool operator ==(Customer customer1, Customer customer2)
        {
            // The default comparer handles nulls before calling Equals: both null gives true, one
            // null gives false. Writing customer1 == customer2 here would call this operator again
            // and recurse without end.
            return EqualityComparer<Customer>.Default.Equals(customer1, customer2);
        }

        public static bool operator !=(Customer customer1, Customer customer2)
        {
            // Defined through == so both operators always agree.
            return !(customer1 == customer2);
        }
    }
}
