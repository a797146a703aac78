/*
 * Holds password length limits, minimum counts of numeric, uppercase and special characters, and
 * the allowed special characters. TestRules returns a fixed sample set.
 */
namespace Ralranor.App.Module.VasWebApi.Models.Account
{
    public class PasswordSecurityRules
    {
        public int MaxPasswordLength { get; set; }

        public int MinPasswordLength { get; set; }

        public int NumericCharacterCount { get; set; }

        public int SpecialCharacterCount { get; set; }

        public int UpperCharacterCount { get; set; }

        public string ValidSpecialCharacters { get; set; }

        public static PasswordSecurityRules TestRules()
        {
            // The sample set allows 8 to 12 characters and needs at least one digit, one uppercase
            // letter and one special character from the list.
            var rules = new PasswordSecurityRules
            {
                MinPasswordLength = 8,
                MaxPasswordLength = 12,
                NumericCharacterCount = 1,
                UpperCharacterCount = 1,
                ValidSpecialCharacters = @"\_äöüÄÖÜâôêîûÂÊÔÛÎáéíóúÿÉÿÓÚÀÈÌÒÙàèìòùß$\\|²³°`´µ€&~\\'!§%/()=?#+-.,:;<>*\\{}\\]\\^\\[",
                SpecialCharacterCount = 1
            };
            return rules;
        }
    }
}
