namespace Ralranor.App.Core.Contracts
{
    using System.Threading.Tasks;
    using BaseTypes;
    using Ralranor.Api.Core.Contracts;

    /// <summary>
    /// Inpterface for validating passwords
    /// </summary>
    public interface IPasswordChecker
    {
        /// <summary>
        /// Loads the password rules async
        /// </summary>
        /// <returns>The password rules async.</returns>
        Task<IPasswordCheckerRules> LoadPasswordRulesAsync();
        /// <summary>
        /// Comparies two password strings with themselfs. Will not check the password rule. Checking two empty or null strings will return false!
        /// </summary>
        /// <returns>The password result.</returns>
        /// <param name="passwordOne">First password string.</param>
        /// <param name="passwordTwo">Second password string.</param>
        (bool Valid, MenuItemError Error) ComparePasswords(string passwordOne, string passwordTwo);

        /// <summary>
        /// Checks if a given password meets all the rules of the password checker (length, case, special chars, ...)
        /// Passwords with other characters like brackets() and hypens- are not allowed and considered invalid.
        /// brackets are used to "escape" characters like "*"
        /// </summary>
        /// <param name="inputString">The string to be checked.</param>
        /// <returns>false, if the string does not meet all the requested criteria, true, if the string is valid</returns>
        (bool Valid, MenuItemError Error) CheckPassword(string inputString);
    }
}
