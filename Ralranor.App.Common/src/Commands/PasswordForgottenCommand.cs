/*
 * Forwards execution, by default, to the app-wide password-forgotten command obtained from the
 * global commands service.
 */
using System;
using System.Threading.Tasks;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Architecture.Commands;

namespace Ralranor.App.Common.Commands
{
    public class PasswordForgottenCommand : AsyncCommand
    {
        private readonly Func<ICommand, object[], Task> _executeFunc;

        public PasswordForgottenCommand(ICoreApp coreApp, Func<ICommand, object[], Task> executeFunc = null) : base(executeFunc)
        {
            if (executeFunc == null)
            {
                // The service is resolved on each execution, not at construction.
                _executeFunc = (command, objects) =>
                {
                    var globalCommands = coreApp.GetService<IGlobalCommands>();
                    return globalCommands.PasswordForgottenCommand.Execute();
                };
            }
        }

        /// <summary>
        /// If no delegate was stored, this returns an already completed task and does nothing.
        /// </summary>
        protected override Task OnExecute(params object[] parameters)
        {
            if (_executeFunc == null)
            {
                return Task.FromResult(true);

            }
            return _executeFunc(this, parameters);
        }
    }
}
