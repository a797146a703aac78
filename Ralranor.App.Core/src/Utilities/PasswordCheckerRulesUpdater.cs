/*
 * Fetches password checker rules by invoking a function supplied at construction and returning its
 * task unchanged, so the caller decides where the rules come from.
 */
using System;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Core.Utilities
{
    public class PasswordCheckerRulesUpdater : IPasswordCheckerRulesUpdater
	{
        public PasswordCheckerRulesUpdater(Func<Task<IPasswordCheckerRules>> updateAction)
        {
            _updateAction = updateAction;
        }

        public Task<IPasswordCheckerRules> PasswordCheckerRulesUpdate()
        {
            return _updateAction.Invoke();
        }

        private readonly Func<Task<IPasswordCheckerRules>> _updateAction;
    }
}
