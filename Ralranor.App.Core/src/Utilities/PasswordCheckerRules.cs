/*
 * Holds the mutable rules read by PasswordChecker. A value of -1 in any numeric limit turns that
 * check off, so by default every limit is off and whitespace is rejected.
 */
using Ralranor.App.Core.Contracts;
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Core.Utilities
{
    public class PasswordCheckerRules : IPasswordCheckerRules
    {
        public int MaxPasswordLength { get; set; } = -1;
        public int MinPasswordLength { get; set; } = -1;
        public int NumericCharacterCount { get; set; } = -1;
        public int SpecialCharacterCount { get; set; } = -1;
        public bool IsWhiteSpaceAllowed { get; set; }
        public int UpperCharacterCount { get; set; } = -1;
        /// <summary>
        /// Lists the characters counted toward SpecialCharacterCount; when this is null, the
        /// special-character check is skipped.
        /// </summary>
        public string ValidSpecialCharacters { get; set; }
    }
}
