/*
 * Command whose OnExecute runs a synchronous delegate; each constructor adapts its delegate shape
 * to one stored Action that receives the command and the Execute parameters.
 */
using System;
using System.Threading.Tasks;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Core.Architecture.Commands
{
    public class ActionCommand : Command
    {
        private readonly Action<ICommand, object[]> _action;

        public ActionCommand(Action<ICommand> action)
        {
            // Only this overload rejects null. The Action overloads turn a null delegate into a
            // no-op, and the full-delegate overloads store null, which OnExecute skips.
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            this._action = (act, arr) => action(act);
        }

        public ActionCommand(Action action)
        {
            this._action = (cmd, parameters) => action?.Invoke();
        }

        public ActionCommand(Action<ICommand, object[]> action)
        {
            this._action = action;
        }

        public ActionCommand(MonitoredObject parent, Action action) : base(parent)
        {
            this._action = (cmd, parameters) => action?.Invoke();
        }

        public ActionCommand(MonitoredObject parent, Action<ICommand, object[]> action) : base(parent)
        {
            this._action = action;
        }

        protected override Task OnExecute(params object[] parameters)
        {
            this._action?.Invoke(this, parameters);
            // The returned task is already complete; an exception from the delegate is thrown from
            // OnExecute itself, inside Execute's try.
            return Task.FromResult(0);
        }
    }
}
