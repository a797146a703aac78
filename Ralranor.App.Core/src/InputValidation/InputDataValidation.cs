/*
 * Validates text entered in forms: names, lengths, birth dates, bank and card data, and e-mail.
 * Each check returns a pass flag paired with a MenuItemError whose Error holds a text resource
 * from the injected config. Larger checks are built from smaller ones: blank input is screened by
 * CheckIfTextIsNull and length by CheckTextForMinimalLength. CheckName and CheckNumber chain the
 * blank, pattern and character-set checks and stop at the first failure. Some successes return a
 * null MenuItemError instead of one with a null Error, so callers must handle both shapes. Birth
 * dates are compared with the injected server time, while card expiry uses the local clock.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Ralranor.App.Core.BaseTypes;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Core.InputValidation
{
    public class InputDataValidation
    {
        public const string DateFormatString = "dd.MM.yyyy";
        private readonly ITimeService _timeService;

        public InputDataValidation(ITimeService timeService, InputDataValidationConfig config)
        {
            _timeService = timeService;
            Config = config;
        }

        public InputDataValidationConfig Config { get; }

        public (bool, MenuItemError) CheckTextForNullAndRegex(string inputString, string regex, bool shouldMatch)
        {
            var nullCheck = CheckIfTextIsNull(inputString);
            if (!nullCheck.Item1)
            {
                return nullCheck;
            }

            return CheckTextForRegex(inputString, regex, shouldMatch);
        }

        public (bool, MenuItemError) CheckTextForRegex(string inputString, string regex, bool shouldMatch)
        {
            // A null input is matched as an empty string. With shouldMatch false the result is
            // inverted, so the regex then describes text that must not appear. A pass still
            // returns a MenuItemError object, just with a null Error.
            bool isMatch = Regex.IsMatch(inputString ?? "", regex);
            isMatch = shouldMatch ? isMatch : !isMatch;
            var error = isMatch ? null : Config.InvalidInputError;
            return (isMatch, new MenuItemError { Error = error });
        }

        public (bool, MenuItemError) CheckTextForRegexAndMinimumLength(string inputString, string regex,
            int minimumLength, bool shouldMatch)
        {
            var isValid = false;
            var menuItemError = new MenuItemError();

            var regexCheck = CheckTextForRegex(inputString, regex, shouldMatch);
            var minCheck = CheckTextForMinimalLength(inputString, minimumLength);

            // When both checks fail, the pattern error wins, so the user sees InvalidInputError
            // rather than ShortInputError.
            if (regexCheck.Item1 && minCheck.Item1)
            {
                isValid = true;
                menuItemError.Error = null;
            }
            else if (!regexCheck.Item1 && !minCheck.Item1)
            {
                menuItemError = regexCheck.Item2;
            }
            else if (!regexCheck.Item1)
            {
                menuItemError = regexCheck.Item2;
            }
            else
            {
                menuItemError = minCheck.Item2;
            }

            return (isValid, menuItemError);
        }

        public (bool, MenuItemError) CheckIfTextContains(string inputString, TextContainsInspectionType type)
        {
            bool returnValue;
            // Empty input passes OnlyDigit and OnlyLetter, because All is true over no characters,
            // but it fails every Any case. char.IsDigit and char.IsLetter accept Unicode digits
            // and letters, not only ASCII ones.
            switch (type)
            {
                case TextContainsInspectionType.OnlyDigit:
                    returnValue = inputString.All(char.IsDigit);
                    break;
                case TextContainsInspectionType.OnlyLetter:
                    returnValue = inputString.All(char.IsLetter);
                    break;
                case TextContainsInspectionType.AnyDigit:
                    returnValue = inputString.Any(char.IsDigit);
                    break;
                case TextContainsInspectionType.AnyLetter:
                    returnValue = inputString.Any(char.IsLetter);
                    break;
                case TextContainsInspectionType.AnyDigitAndAnyLetter:
                    returnValue = inputString.Any(char.IsDigit) && inputString.Any(char.IsLetter);
                    break;
                case TextContainsInspectionType.Link:
                    var (isMatch, _) = CheckTextForRegex(inputString, Config.LinkRegex, true);
                    returnValue = isMatch;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }

            return (returnValue, new MenuItemError { Error = returnValue ? null : Config.InvalidInputError });
        }

        public (bool Valid, MenuItemError Error) CheckIfTextIsNull(string inputString)
        {
            // Text made only of whitespace counts as empty, and the failure is reported as
            // ShortInputError.
            bool inputIsNotNull = !string.IsNullOrWhiteSpace(inputString);
            return (inputIsNotNull, new MenuItemError {Error = inputIsNotNull ? null : Config.ShortInputError});
        }

        public (bool Valid, MenuItemError Error) CheckTextForMinimalLength(string inputString, int minLength)
        {
            // The blank check runs first, so Length is never read on null. Spaces count toward the
            // length, so "ab " has length 3.
            bool fulfilledCondition = CheckIfTextIsNull(inputString).Item1 &&
                                      inputString.Length >= minLength;

            return (fulfilledCondition, new MenuItemError {Error = fulfilledCondition ? null : Config.ShortInputError});
        }

        public (bool Valid, MenuItemError Error) CheckTextForMaximalLength(string inputString, int maxLength)
        {
            bool fulfilledCondition = CheckIfTextIsNull(inputString).Item1 &&
                                      inputString.Length <= maxLength;

            ITextResource error = fulfilledCondition ? null : Config.LongInputError;

            return (fulfilledCondition, new MenuItemError {Error = error});
        }

        public (bool, MenuItemError) ValidateBic(string inputString)
        {
            // Accepts 8 to 11 characters. The first six must be letters, and every character from
            // index 7 on must be a letter or a digit. Neither loop examines index 6.
            if (inputString.Length > 7 && inputString.Length < 12)
            {
                for (var index = 0; index < 6; index++)
                {
                    if (!char.IsLetter(inputString[index]))
                    {
                        return (false, new MenuItemError {Error = Config.InvalidBicError});
                    }
                }

                for (int index = 7; index < inputString.Length; index++)
                {
                    if (!char.IsLetterOrDigit(inputString[index]))
                    {
                        return (false, new MenuItemError {Error = Config.InvalidBicError});
                    }
                }

                return (true, null);
            }

            // Outside the 8 to 11 range, only input shorter than 7 gets ShortInputError. A length
            // of exactly 7, or of 12 and more, fails with a null Error.
            return (false, new MenuItemError {Error = inputString.Length < 7 ? Config.ShortInputError : null});
        }

        public (bool, MenuItemError) ValidateBirth(
            string inputString,
            string format,
            int? minAge = null,
            int? maxAge = null)
        {
            // Parsing is exact against the given format with the invariant culture: with
            // DateFormatString, "01.02.2000" parses but "1.2.2000" does not.
            var returnValue = DateTime.TryParseExact(inputString, format, CultureInfo.InvariantCulture,
                DateTimeStyles.None, out var inputDate);

            ITextResource error = Config.BirthError;
            // A null input skips this length branch, since a lifted comparison with null is false,
            // and keeps BirthError. A parsed date later than the server time returns at once with
            // BirthFutureDateError.
            if (inputString?.Length < 10)
            {
                error = Config.ShortInputError;
            }
            else if (returnValue && _timeService.CurrentServerTime < inputDate)
            {
                error = Config.BirthFutureDateError;
                return (false, new MenuItemError {Error = error});
            }

            var parsed = !string.IsNullOrWhiteSpace(inputString) & returnValue;
            // The year-1800 floor applies only when no age limit is given. With limits, the age
            // window alone decides.
            if (parsed && inputDate.Year >= 1800 && minAge == null && maxAge == null)
            {
                return (true, null);
            }

            if (parsed)
            {
                // With both limits, the date must lie strictly between now minus maxAge years and
                // now minus minAge years. For minAge 18 and maxAge 65, a date 20 years back
                // passes, a date 10 years back gets BirthMinAge6Error, and a date 70 years back
                // gets BirthMaxAgeError.
                if (minAge != null && maxAge != null)
                {
                    var eighteenYears = _timeService.CurrentServerTime.AddYears(-minAge.Value);
                    var maxYears = _timeService.CurrentServerTime.AddYears(-maxAge.Value);
                    if (inputDate < eighteenYears && inputDate > maxYears)
                    {
                        return (true, null);
                    }
                    else if (inputDate > eighteenYears)
                    {
                        return (false, new MenuItemError {Error = Config.BirthMinAge6Error});
                    }
                    else if (inputDate < maxYears)
                    {
                        return (false, new MenuItemError {Error = Config.BirthMaxAgeError});
                    }
                }
                else if (minAge != null)
                {
                    // The date passes only when it is earlier than now minus minAge years. The
                    // failure message depends on minAge: 6 gives BirthMinAge6Error and any other
                    // value gives BirthMinAge18Error.
                    var myDate = _timeService.CurrentServerTime.AddYears(-minAge.Value);
                    if (inputDate < myDate)
                    {
                        return (true, null);
                    }
                    else if (minAge == 6)
                    {
                        return (false, new MenuItemError {Error = Config.BirthMinAge6Error});
                    }
                    else
                    {
                        return (false, new MenuItemError {Error = Config.BirthMinAge18Error});
                    }
                }
                else if (maxAge != null)
                {
                    var myDate = _timeService.CurrentServerTime.AddYears(-maxAge.Value);
                    // A date exactly on the boundary still passes, because only earlier dates are
                    // rejected.
                    if (!(inputDate < myDate))
                    {
                        return (true, null);
                    }
                    else
                    {
                        return (false, new MenuItemError {Error = Config.BirthMaxAgeError});
                    }
                }
            }

            return (false, new MenuItemError {Error = error});
        }

        public (bool, MenuItemError) ValidateCardValidationCode(string inputString)
        {
            // The card type comes from the string passed in, and Amex raises the required length
            // from 3 to 4.
            CreditCardTypeType cardType = GetCardTypeFromNumber(inputString);
            bool isAmex = cardType == CreditCardTypeType.Amex;

            const int defaultLength = 3;
            const int amexLength = 4;

            int codeLength = isAmex ? amexLength : defaultLength;

            bool hasCorrectLength = CheckTextForMinimalLength(inputString, codeLength).Item1;
            // Only a minimum length is enforced. Fewer characters give ShortInputError.
            // LongInputError is reached only when the input is blank yet at least codeLength long,
            // such as three spaces.
            bool tooShort = !hasCorrectLength && inputString.Length < codeLength;

            ITextResource error = hasCorrectLength
                ? null
                : tooShort
                    ? Config.ShortInputError
                    : Config.LongInputError;

            return (hasCorrectLength, new MenuItemError {Error = error});
        }

        public (bool, MenuItemError) ValidateCreditNumber(string inputString)
        {
            CreditCardTypeType cardType = GetCardTypeFromNumber(inputString);
            bool isAmex = cardType == CreditCardTypeType.Amex;

            const int defaultLength = 16;
            const int amexLength = 15;

            int creditNumberLength = isAmex ? amexLength : defaultLength;

            // The length test runs on the raw input, while Luhn and the short or long
            // classification use the copy without spaces. For example, "4111 1111 1111 1111" is 19
            // characters raw and 16 clean, and it passes Luhn with a digit sum of 30.
            var cleanInput = inputString.Replace(" ", "");
            
            bool hasCorrectLength = CheckTextForMinimalLength(inputString, creditNumberLength).Item1
                                    && CheckLuhn(cleanInput);

            bool tooShort = !hasCorrectLength && cleanInput.Length < creditNumberLength;
            bool tooLong = !hasCorrectLength && cleanInput.Length > creditNumberLength;

            // A number whose clean length matches the expected length but fails Luhn gets
            // InvalidCreditNumber.
            ITextResource error = hasCorrectLength
                ? null
                : tooShort
                    ? Config.ShortInputError
                    : tooLong
                        ? Config.LongInputError
                        : Config.InvalidCreditNumber;

            return (hasCorrectLength, new MenuItemError {Error = error});
        }

        public (bool, MenuItemError) ValidateExpirationDate(string inputString)
        {
            var isValid = false;
            var isExpired = false;

            // This expects MM/YY. The separator at index 2 is never checked, and non-numeric parts
            // make the date invalid.
            if (inputString is {Length: 5}
                && int.TryParse(inputString.Substring(3), NumberStyles.None, CultureInfo.InvariantCulture, out var shortYear)
                && int.TryParse(inputString.Substring(0, 2), NumberStyles.None, CultureInfo.InvariantCulture, out var month))
            {
                // The two-digit year is prefixed with "20", so "12/30" becomes 2030. A card stays
                // valid through its whole expiry month, because only an earlier year, or an
                // earlier month of the current year, marks it expired.
                var year = int.Parse("20" + shortYear);
                bool tooOld = false;
                if (DateTime.Today.Year > year)
                {
                    tooOld = true;
                }
                else if (DateTime.Today.Month > month)
                {
                    if (DateTime.Today.Year == year)
                    {
                        tooOld = true;
                    }
                }

                isValid = !tooOld;
                isExpired = tooOld;
            }

            // Input of the wrong shape gets InvalidExpirationDate, and a past date gets
            // ExpirationDateExpiredError.
            ITextResource error = isValid ? null : isExpired ? Config.ExpirationDateExpiredError : Config.InvalidExpirationDate;

            return (isValid, new MenuItemError {Error = error});
        }

        public (bool, MenuItemError) ValidateIban(string inputString)
        {
            // Only spaces are removed. The country prefix is then checked against the configured
            // list before the checksum runs.
            var iban = Regex.Replace(inputString, " ", "");

            ITextResource error;
            var isValid = ValidateWithPattern(iban);

            // The checksum runs only for more than 14 characters with a known country prefix.
            if (iban.Length > 14 & isValid)
            {
                iban = iban.ToUpperInvariant();
                var sum = 0;
                var strLen = iban.Length;

                // This is the mod-97 check done one character at a time. Index (i + 4) % length
                // reads the string as if its first four characters were moved to the end. Keeping
                // a running remainder keeps sum below 97, so long inputs cannot overflow.
                for (var i = 0; i < strLen; i++)
                {
                    if (iban[i] != ' ')
                    {
                        int digit; // decimal base 10 digit

                        // checksum
                        char c = iban[(i + 4) % strLen];
                        if (c is >= '0' and <= '9')
                        {
                            digit = c - '0';
                        }
                        else if (c is >= 'A' and <= 'Z')
                        {
                            // Letters stand for 10 to 35 and add two digits. The tens digit of c -
                            // 'A' + 10 equals digit / 10 + 1 and is fed in here; the units digit,
                            // digit % 10, is fed in below. For example, 'A' adds 1 then 0, and 'Z'
                            // adds 3 then 5.
                            digit = c - 'A';
                            sum = ((sum * 10) + digit / 10 + 1) % 97;
                            digit %= 10;
                        }
                        else if (c is >= 'a' and <= 'z')
                        {
                            digit = c - 'a';
                            sum = ((sum * 10) + digit / 10 + 1) % 97;
                            digit %= 10;
                        }
                        else
                        {
                            // Characters other than ASCII letters and digits fail validation.
                            // Only spaces are removed beforehand.
                            return (false, new MenuItemError {Error = Config.InvalidIbanError});
                        }

                        sum = ((sum * 10) + digit) % 97;
                    }
                }

                // A correct IBAN leaves a remainder of 1.
                isValid = sum == 1;

                error = isValid ? null : Config.InvalidIbanError;
            }
            else
            {
                isValid = false;
                // With 14 or fewer characters the error is ShortInputError whatever the prefix. A
                // longer input with an unknown country prefix gets InvalidIbanError.
                error = iban.Length <= 14 ? Config.ShortInputError : Config.InvalidIbanError;
            }

            return (isValid, new MenuItemError {Error = error});
        }

        public (bool, MenuItemError) ValidateEmail(string inputString)
        {
            // The match ignores case, and null is treated as empty. Success returns a null
            // MenuItemError.
            var isValid = Regex.IsMatch(inputString ?? "", Config.Mailregex, RegexOptions.IgnoreCase);
            if (!isValid)
                return (false, new MenuItemError {Error = Config.InvalidInputError});
            return (true, null);
        }

        public CreditCardTypeType GetCardTypeFromNumber(string creditCardNumber)
        {
            // CreditCardRegex must define named groups spelled like the enum members. A group name
            // the regex lacks simply reads as unsuccessful. When several groups match, Amex wins
            // over MasterCard, then Visa, then Discover.
            var ccRegex = new Regex(Config.CreditCardRegex);
            var ccCheckMatches = ccRegex.Match(creditCardNumber.TrimEnd());
            var ccGroups = ccCheckMatches.Groups;

            var cardType = CreditCardTypeType.Unknown;

            if (ccGroups[CreditCardTypeType.Amex.ToString()].Success)
                cardType = CreditCardTypeType.Amex;
            else if (ccGroups[CreditCardTypeType.MasterCard.ToString()].Success)
                cardType = CreditCardTypeType.MasterCard;
            else if (ccGroups[CreditCardTypeType.Visa.ToString()].Success)
                cardType = CreditCardTypeType.Visa;
            else if (ccGroups[CreditCardTypeType.Discover.ToString()].Success)
                cardType = CreditCardTypeType.Discover;

            // A recognised type that is missing from SupportedCreditCardTypes becomes
            // NotSupported. Unknown is returned unchanged.
            if (cardType != CreditCardTypeType.Unknown)
                return Config.SupportedCreditCardTypes.Contains(cardType)
                    ? cardType
                    : CreditCardTypeType.NotSupported;

            return cardType;
        }

        public (bool, MenuItemError) CheckName(
            string inputString,
            Encoding inputStringEncoding = null,
            Encoding encodingToCheck = null)
        {
            // By default the UTF-16 text is compared against Windows code page 1252.
            inputStringEncoding ??= Encoding.Unicode;
            encodingToCheck ??= Encoding.GetEncoding(1252);

            var nullCheck = CheckIfTextIsNull(inputString);

            if (nullCheck.Item1)
            {
                // shouldMatch is false, so NameRegex describes what a name must not contain, and
                // the name needs at least two characters. Each stage runs only if the previous one
                // passed.
                nullCheck = CheckTextForRegexAndMinimumLength(inputString, Config.NameRegex, 2, false);
            }

            if (nullCheck.Item1)
            {
                nullCheck = CheckTextForEncoding(inputString, inputStringEncoding, encodingToCheck);
            }

            return nullCheck;
        }

        public (bool, MenuItemError) CheckNumber(string inputString, Encoding inputStringEncoding = null,
            Encoding encodingToCheck = null)
        {
            inputStringEncoding ??= Encoding.Unicode;
            encodingToCheck ??= Encoding.GetEncoding(1252);

            var check = CheckIfTextIsNull(inputString);

            if (check.Item1)
            {
                check = CheckTextForEncoding(inputString, inputStringEncoding, encodingToCheck);
            }

            return check;
        }

        public (bool, MenuItemError) CheckTextForEncoding(string inputString, Encoding inputStringEncoding,
            Encoding encodingToCheck)
        {
            // Converts the text to the target encoding and back. Characters the target cannot
            // represent come back substituted, so the strings differ. For example, "Łódź" fails,
            // and 'Ł', the first changed character, is passed as the error argument.
            byte[] inputBytes = inputStringEncoding.GetBytes(inputString);
            byte[] convertInput = Encoding.Convert(inputStringEncoding, encodingToCheck, inputBytes);
            string checkResult = encodingToCheck.GetString(convertInput);

            var equals = string.Equals(inputString, checkResult);
            if (equals)
            {
                return (true, null);
            }

            var first = inputString?.Zip(checkResult, (p, q) => new {p, q})
                .Where(p => p.p != p.q).Select(p => p.p).FirstOrDefault();

            return (false, new MenuItemError
            {
                Error = Config.InvalidCharError,
                ErrorArgs = new object[] {first ?? (object) inputString}
            });
        }


        private static bool CheckLuhn(string cardNumber)
        {
            var sum = 0;
            var counter = cardNumber.Length;

            foreach (var t in cardNumber)
            {
                int digit = t - '0';

                // The multiplier is 1 for the rightmost digit (counter 1) and alternates with 2
                // moving left. Subtracting 9 from a doubled value above 9 equals adding its two
                // digits, so 7 * 2 = 14 counts as 5.
                digit *= (2 - (counter % 2));
                digit -= (digit > 9) ? 9 : 0;

                sum += digit;
                counter--;
            }

            return (sum % 10) == 0;
        }

        private bool ValidateWithPattern(string iban)
        {
            // Only the prefix is checked, using an ordinal comparison on the upper-cased text.
            // Everything after it is left to the checksum.
            var isSepaCountry =
                Config.ValidSepaCountries.Any(x => iban.ToUpperInvariant().StartsWith(x, StringComparison.Ordinal));
            
            return isSepaCountry;
        }
    }
}
