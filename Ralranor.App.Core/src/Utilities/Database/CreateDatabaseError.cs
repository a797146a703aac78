/*
 * Outcome codes for database creation: zero means no error, and nonzero values name a failure.
 */
namespace Ralranor.App.Core.Utilities.Database
{
    public enum CreateDatabaseError
    {
        NoError = 0,
        CreationError = 1,
        DeleteOldDatabaseError = 2
    }
}
