/*
 * Checks a password against a rule set and reports the first failed check as a (false, error)
 * pair, or (true, null) when every check passes. The rules start as the defaults given to the
 * constructor. LoadPasswordRulesAsync can replace them with rules fetched through the updater, so
 * it must be awaited before checking if fetched rules should apply. CheckPassword runs its checks
 * in a fixed order, and a value of -1 in a numeric rule turns that check off. ComparePasswords
 * only tests that two entries are equal.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Core.BaseTypes;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.InputValidation;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Core.Utilities
{
    public class PasswordChecker: IPasswordChecker
    {
        private readonly IPasswordCheckerRules _defaultRules;
        private readonly PasswordCheckerErrors _errors;
        private readonly IPasswordCheckerRulesUpdater _getPasswordRules;
        private readonly InputDataValidation _validation;
        /// <summary>
        /// This is the only state that changes; it starts as the defaults and is replaced only by a
        /// non-null fetched rule set.
        /// </summary>
        private IPasswordCheckerRules _serverRules;

        public PasswordChecker(InputDataValidation validation, 
            PasswordCheckerErrors errorStrings, 
            IPasswordCheckerRulesUpdater getPasswordRules,
            IPasswordCheckerRules defaultRules)
        {
            _validation = validation;
            _errors = errorStrings;
            _getPasswordRules = getPasswordRules;
            // Only the default rules are required here; the other dependencies are stored without
            // a null check.
            _defaultRules = defaultRules ?? throw new ArgumentNullException(nameof(defaultRules));
            _serverRules = _defaultRules;
        }

        /// <summary>
        /// Because _serverRules is never set to null, this falls back to the defaults only as a
        /// guard.
        /// </summary>
        public IPasswordCheckerRules Rules => _serverRules ?? _defaultRules;
        
        public async Task<IPasswordCheckerRules> LoadPasswordRulesAsync() 
        {
            if (_getPasswordRules != null)
            {
                var updatedRules = await _getPasswordRules.PasswordCheckerRulesUpdate();
                // A null result keeps the current rules, so a fetch that yields nothing leaves the
                // defaults active; an exception from the updater propagates to the caller.
                if (updatedRules != null)
                {
                    _serverRules = updatedRules;
                }
            }
            return Rules;
        }
        
        
        public (bool Valid, MenuItemError Error) ComparePasswords(string passwordOne, string passwordTwo)
        {
            if (Rules != null)
            {
                if (passwordOne != passwordTwo)
                {
                    // Comparison is exact and case-sensitive, and two null inputs count as
                    // matching.
                    return (false, new MenuItemError { Error = _errors.PasswordInconsistent });
                }

                return (true, null);
            }

            return (true, null);
        }
        
        public (bool Valid, MenuItemError Error) CheckPassword(string inputString)
        {
            if (Rules != null)
            {
                // The null check comes first so the later character scans never run on a null
                // string.
                var inputCheck = _validation.CheckIfTextIsNull(inputString);

                if (!inputCheck.Valid)
                    return inputCheck;

                // Any whitespace character fails this check, including tabs and newlines, not only
                // spaces.
                if (!Rules.IsWhiteSpaceAllowed && inputString.Any(Char.IsWhiteSpace))
                    return (false, new MenuItemError{Error = _errors.InvalidInput});

                // The value -1 disables a length limit; for example, a MinPasswordLength of 8
                // rejects "abc123" before the maximum is checked.
                if (Rules.MinPasswordLength != -1)
                {
                    var minimalLength = _validation.CheckTextForMinimalLength(inputString, Rules.MinPasswordLength);
                    if (!minimalLength.Valid)
                        return minimalLength;
                }


                if (Rules.MaxPasswordLength != -1)
                {
                    var maximalLength = _validation.CheckTextForMaximalLength(inputString, Rules.MaxPasswordLength);
                    if (!maximalLength.Valid)
                        return maximalLength;
                }

                // For example, with NumericCharacterCount 2, "abc1" has one digit and fails with
                // PasswordToWeak.
                if (Rules.NumericCharacterCount != -1 && inputString.Count(Char.IsDigit) < Rules.NumericCharacterCount)
                {
                    return (false, new MenuItemError{Error = _errors.PasswordToWeak});
                }

                // Each occurrence counts, so "a!!" has two special characters when
                // ValidSpecialCharacters contains "!"; if ValidSpecialCharacters is null, this
                // check is skipped even when a count is set.
                if (Rules.SpecialCharacterCount != -1 && Rules.ValidSpecialCharacters != null && inputString.Count(c => Rules.ValidSpecialCharacters.Contains(c)) < Rules.SpecialCharacterCount)
                {
                    return (false, new MenuItemError{Error = _errors.PasswordToWeak});
                }

                // Char.IsUpper also counts non-ASCII uppercase letters toward the required number.
                if (Rules.UpperCharacterCount != -1 && inputString.Count(Char.IsUpper) < Rules.UpperCharacterCount)
                {
                    return (false, new MenuItemError{Error = _errors.PasswordToWeak});
                }
            }
            return (true, null);
        }
    }
}
