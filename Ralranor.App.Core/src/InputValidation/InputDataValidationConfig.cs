/*
 * Holds the settings a validator reads: the error text for each failed check, the accepted card
 * brands and SEPA country codes, and the patterns for mail addresses, links, names and card
 * numbers. Every member is settable, so an app can replace texts, lists or patterns. The lists
 * start empty and the patterns start with the values given here.
 */
using System.Collections.Generic;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Core.InputValidation
{
    /// <summary>
    /// Error texts, patterns, accepted card brands and SEPA country codes used by InputDataValidation.
    /// </summary>
    public class InputDataValidationConfig
    {
        public ITextResource InvalidInputError { get; set; }
        public ITextResource ShortInputError { get; set; }
        public ITextResource LongInputError { get; set; }
        public ITextResource InvalidBicError { get; set; }
        public ITextResource InvalidIbanError { get; set; }
        public ITextResource BirthError { get; set; }
        public ITextResource BirthFutureDateError { get; set; }
        public ITextResource BirthMinAge6Error { get; set; }
        public ITextResource BirthMinAge18Error { get; set; }
        public ITextResource BirthMaxAgeError { get; set; }
        public ITextResource InvalidCreditNumber { get; set; }
        public ITextResource ExpirationDateExpiredError { get; set; }
        public ITextResource InvalidExpirationDate { get; set; }
        public ITextResource InvalidCharError { get; set; }

        /// <summary>
        /// Both lists start empty, so no card brand or country counts as supported until an app
        /// adds some.
        /// </summary>
        public List<CreditCardTypeType> SupportedCreditCardTypes { get; set; } = new List<CreditCardTypeType>();
        public List<string> ValidSepaCountries { get; set; } = new List<string>();

        public string Mailregex { get; set; } = @"^[^@\s]+@[^@\s]+\.[^@\s]+$";
        public string LinkRegex { get; set; } = @"^(https?://)?([\w-]+\.)+[\w-]+(/\S*)?$";
        /// <summary>Characters not allowed in names.</summary>
        public string NameRegex { get; set; } = @"[0-9!""#$%&()*+,/:;<=>?@\[\\\]^_{|}~]";
        /// <summary>One named group per CreditCardTypeType brand, matched on the leading digits.</summary>
        public string CreditCardRegex { get; set; } =
            @"^(?:(?<Visa>4\d*)|(?<MasterCard>(?:5[1-5]|2[2-7])\d*)|(?<Discover>(?:6011|65)\d*)|(?<Amex>3[47]\d*))$";
    }
}
