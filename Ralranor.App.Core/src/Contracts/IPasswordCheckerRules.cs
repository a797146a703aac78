/*
 * Settable password rules: minimum and maximum length, required counts of digits, special and
 * upper-case characters, whether whitespace is allowed, and the characters that count as special.
 */
namespace Ralranor.App.Core.Contracts
{
    public interface IPasswordCheckerRules
    {
        int MaxPasswordLength { get; set; }

        int MinPasswordLength { get; set; }

        int NumericCharacterCount { get; set; }

        int SpecialCharacterCount { get; set; }

        int UpperCharacterCount { get; set; }

        bool IsWhiteSpaceAllowed { get; set; }

        string ValidSpecialCharacters { get; set; }
    }
}
