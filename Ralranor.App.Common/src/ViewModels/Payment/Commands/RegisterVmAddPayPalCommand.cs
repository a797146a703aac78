/*
 * Async command that registers PayPal as a pay method from the registration screen. Unless a
 * custom execute function is given, the constructor builds one. That function checks which of two
 * PayPal pay method types are offered, awaits the optional precondition, then shows a PayPal
 * choice dialog or runs AddPayPalCommand directly. On success it dismisses the registration
 * dialog. OnExecute just runs that stored function.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Payment;

namespace Ralranor.App.Common.ViewModels.Payment.Commands
{
    public class RegisterVmAddPayPalCommand : AsyncCommand
    {
        public RegisterVmAddPayPalCommand(MonitoredObject parent, ICoreApp coreApp, IPresenter presenter,
            IEnumerable<PayMethodDefinition> availablePayMethods, IPayMethodsViewModel payMethodsViewModel,
            Func<Task> additionalPreCondition,
            IRegisterPayMethodViewModel registerPayMethodVm, Func<ICommand, object[], Task> executeFunc = null) : base(
            parent, executeFunc)
        {
            // A caller-supplied executeFunc is handed to the base class and the local field stays
            // null, so the PayPal logic below is then skipped in OnExecute.
            if (executeFunc == null)
            {
                _executeFunc = async (command, objects) =>
                {
                    var registrationSuccessful = false;
                    // Availability is computed on each execution by scanning the definitions'
                    // types, so the enumerable is read again each time and must not be null.
                    var payPalFutureAvailable = availablePayMethods.Select(pmd => pmd.Type)
                        .Contains(PayMethodType.PayPalFuture);
                    var payPalOneTimeAvailable = availablePayMethods.Select(pmd => pmd.Type)
                        .Contains(PayMethodType.PayPalOneTimeAndFuture);
                    // The precondition is awaited before any dialog or command; if it throws,
                    // nothing else runs.
                    if (additionalPreCondition != null)
                    {
                        await additionalPreCondition.Invoke();
                    }

                    // When both types are offered, a dialog lets the user choose; the success flag
                    // is read only after the awaited dialog completes.
                    if (payPalFutureAvailable && payPalOneTimeAvailable)
                    {
                        var payPalVm = coreApp.GetService<IPayPalViewModel>();
                        payPalVm.PayMethodsVm = payMethodsViewModel;
                        await presenter.PresentDialogAsync(payPalVm);
                        registrationSuccessful = payPalVm.RegistrationSuccessful;
                    }
                    else if (payPalFutureAvailable || payPalOneTimeAvailable)
                    {
                        // Only one type is offered here, so the command gets exactly that one:
                        // Future if it is available, otherwise OneTimeAndFuture.
                        var payMethodType = payPalFutureAvailable
                            ? PayMethodType.PayPalFuture
                            : PayMethodType.PayPalOneTimeAndFuture;
                        var payPalCmd = new AddPayPalCommand(coreApp, payMethodType, payMethodsViewModel);
                        await payPalCmd.Execute();
                        registrationSuccessful = payPalCmd.RegistrationSuccessful;
                    }

                    // With neither PayPal type offered the flag stays false and the registration
                    // dialog is left open.
                    if (registrationSuccessful)
                    {
                        await presenter.DismissDialogAsync(registerPayMethodVm);
                    }
                };
            }
        }

        protected override Task OnExecute(params object[] parameters)
        {
            // With no stored function it returns a completed task, so executing the command is a
            // no-op rather than a null task.
            return _executeFunc?.Invoke(this, parameters) ?? Task.FromResult(true);
        }

        private readonly Func<ICommand, object[], Task> _executeFunc;
    }
}
