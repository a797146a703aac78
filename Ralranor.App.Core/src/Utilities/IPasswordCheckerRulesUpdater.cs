/*
 * Defines an awaitable contract for getting password rules, typed by the imported
 * IPasswordCheckerRules interface.
 */
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Contracts;
using System.Threading.Tasks;

namespace Ralranor.App.Core.Utilities
{
    /// <summary>
    /// Fetches current password rules.
    /// </summary>
    public interface IPasswordCheckerRulesUpdater
    {
        /// <summary>
        /// The rules arrive only once the returned task completes, so callers must await it.
        /// </summary>
        Task<IPasswordCheckerRules> PasswordCheckerRulesUpdate();
    }
}
