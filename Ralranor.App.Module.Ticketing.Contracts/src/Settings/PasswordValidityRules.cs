namespace Ralranor.App.Module.Ticketing.Contracts.Settings
{
    /// <summary>
    /// If MinPasswordLength exceeds MaxPasswordLength, or the required counts sum past it (say 4 +
    /// 3 + 2 = 9 against a maximum of 8), no password can meet these rules.
    /// </summary>
    public class PasswordValidityRules
    {
        /// <summary>
        /// Maximum many characters the password is allowed to have
        /// </summary>
        public int MaxPasswordLength { get; set; }
        /// <summary>
        /// Minimum many characters the password is required to have
        /// </summary>
        public int MinPasswordLength { get; set; }
        /// <summary>
        /// Number (not numeric char) characters the password needs to have (0-9)
        /// </summary>
        public int NumericCharacterCount { get; set; }
        /// <summary>
        /// Special character (not letteric char) characters the password needs to have
        /// </summary>
        public int SpecialCharacterCount { get; set; }
        /// <summary>
        /// Upper case characters the password needs to have
        /// </summary>
        public int UpperCharacterCount { get; set; }
        /// <summary>
        /// empty or list of special characters (e.g. $%/), which email client supports, the rest will be possible but not counted, not number and no letter
        /// </summary>
        public string ValidSpecialCharacters { get; set; }
    }
}
