/*
 * Holds the text resources that PasswordChecker puts into MenuItemError for its three kinds of
 * failure.
 */
using Ralranor.Api.Core.Contracts;

namespace Ralranor.App.Core.Utilities
{
    public class PasswordCheckerErrors
    {
        public ITextResource InvalidInput { get; set; }
        public ITextResource PasswordInconsistent { get; set; }
        public ITextResource PasswordToWeak { get; set; }
    }
}
