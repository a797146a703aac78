/*
 * Error codes for password validity rules; only NoError, 0, exists.
 */
namespace Ralranor.App.Module.Ticketing.Contracts.Settings
{
    public enum PasswordValidityRulesError
    {
        NoError = 0
    }
}
