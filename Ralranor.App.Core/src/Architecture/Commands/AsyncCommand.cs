/*
 * Runs an asynchronous delegate as a command. Each constructor turns its delegate into one form
 * that takes the command and its parameters, with or without a parent passed to the base.
 * OnExecute calls that delegate and returns its task, and Reentrant lets CanExecute report true
 * whatever the base holds.
 */
using Ralranor.App.Core.Contracts;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading.Tasks;

namespace Ralranor.App.Core.Architecture.Commands
{
    public class AsyncCommand : Command
    {
        private readonly System.Func<ICommand, object[], System.Threading.Tasks.Task> _executeFunc;

        public AsyncCommand(System.Func<Task> func)
        {
            this._executeFunc = (cmd, parameters) => func();
        }

        public AsyncCommand(System.Func<object[], Task> func)
        {
            this._executeFunc = (cmd, parameters) => func(parameters);
        }

        public AsyncCommand(System.Func<ICommand, object[], Task> executeFunc)
        {
            this._executeFunc = executeFunc;
        }

        public AsyncCommand(INotifyPropertyChanged parent, System.Func<Task> func) : base(parent)
        {
            this._executeFunc = (cmd, parameters) => func();
        }

        public AsyncCommand(INotifyPropertyChanged parent, System.Func<object[], Task> func) : base(parent)
        {
            this._executeFunc = (cmd, parameters) => func(parameters);
        }

        public AsyncCommand(INotifyPropertyChanged parent, System.Func<ICommand, object[], System.Threading.Tasks.Task> executeFunc) : base(parent)
        {
            this._executeFunc = executeFunc;
        }

        [DebuggerStepThrough]
        protected override Task OnExecute(params object[] parameters)
        {
            // Only the constructors that take the three-argument delegate store it directly and
            // can leave this null; execution then completes at once with an already finished task.
            if (this._executeFunc == null)
            {
                return Task.FromResult(true);
            }

            return this._executeFunc(this, parameters);
        }

        public override bool CanExecute
        {
            [DebuggerStepThrough]
            get => this.Reentrant || base.CanExecute;
            [DebuggerStepThrough]
            set => base.CanExecute = value;
        }

        public bool Reentrant { get; set; }
    }
}
