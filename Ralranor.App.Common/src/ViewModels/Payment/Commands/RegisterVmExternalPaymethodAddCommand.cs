/*
 * Async command that registers a pay method handled outside the app. It maps the
 * RegisterPayMethodType to a pay method type, awaits the optional precondition, then runs a new
 * ExternalPayMethodExecutor. Unlike the other registration commands it does not dismiss a dialog
 * afterwards.
 */
using System;
using System.Threading.Tasks;
using Ralranor.App.Common.Payment;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Payment;

namespace Ralranor.App.Common.ViewModels.Payment.Commands
{
    public class RegisterVmExternalPaymethodAddCommand : AsyncCommand
    {
        public RegisterVmExternalPaymethodAddCommand(ICoreApp coreApp, MonitoredObject parent,
            RegisterPayMethodType type, Func<Task> additionalPreCondition, IPayMethodsViewModel payMethodsVm,
            Func<ICommand, object[], Task> executeFunc = null) : base(parent, executeFunc)
        {
            // A supplied executeFunc goes to the base class; the local field then stays null and
            // OnExecute returns a completed task.
            if (executeFunc == null)
            {
                _executeFunc = async (command, objects) =>
                {
                    // The type is converted on each execution and before the precondition, so a
                    // conversion failure stops the run before the precondition is called.
                    var payMethopdType = PaymentHelper.ConvertRegisterPayMethodType(type);
                    if (additionalPreCondition != null)
                    {
                        await additionalPreCondition.Invoke();
                    }

                    // A new executor is made per execution with the same view model and type, so
                    // no state carries over between runs.
                    var executor = new ExternalPayMethodExecutor(coreApp, payMethodsVm, payMethopdType);
                    await executor.RegisterPayMethod();
                };
            }
        }

        protected override Task OnExecute(params object[] parameters)
        {
            // Falls back to a completed task when no function was built, so awaiting the command
            // never meets a null task.
            return _executeFunc?.Invoke(this, parameters) ?? Task.FromResult(true);
        }

        private readonly Func<ICommand, object[], Task> _executeFunc;
    }
}
