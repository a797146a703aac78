/*
 * Async command that opens the general pay method registration dialog. It uses a view model from a
 * factory and, on success, dismisses the surrounding registration dialog. The constructor builds
 * the behavior only when no custom execute function is given and a factory exists; OnExecute runs
 * it or completes at once.
 */
using System;
using System.Threading.Tasks;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Contracts;

namespace Ralranor.App.Common.ViewModels.Payment.Commands
{
    public class RegisterVmDefaultAddPaymethodCommand : AsyncCommand
    {
        public RegisterVmDefaultAddPaymethodCommand(MonitoredObject parent,
            Func<IPayMethodRegistrationViewModel> payMethodsRegistrationViewModelFactory,
            Func<Task> additionalPreCondition, IRegisterPayMethodViewModel registerPayMethodVm,
            Func<ICommand, object[], Task> executeFunc = null) : base(parent, executeFunc)
        {
            // Without a factory no function is built, so OnExecute finishes immediately with
            // nothing shown.
            if (executeFunc == null && payMethodsRegistrationViewModelFactory != null)
            {
                _executeFunc = async (command, objects) =>
                {
                    // The factory runs on every execution, so each run gets a new view model; a
                    // null result skips the precondition and the dialog.
                    var payMethodsRegistrationViewModel = payMethodsRegistrationViewModelFactory();
                    if (payMethodsRegistrationViewModel != null)
                    {
                        if (additionalPreCondition != null)
                        {
                            await additionalPreCondition.Invoke();
                        }

                        // The dialog is presented and dismissed through the created view model's
                        // own Presenter, not through a presenter passed in.
                        await payMethodsRegistrationViewModel.Presenter.PresentDialogAsync(
                            payMethodsRegistrationViewModel);
                        // RegistrationSuccessful is read after the awaited dialog finishes; if it
                        // is false, the outer dialog stays open.
                        if (payMethodsRegistrationViewModel.RegistrationSuccessful)
                        {
                            await payMethodsRegistrationViewModel.Presenter.DismissDialogAsync(registerPayMethodVm);
                        }
                    }
                };
            }
        }

        protected override Task OnExecute(params object[] parameters)
        {
            return _executeFunc?.Invoke(this, parameters) ?? Task.FromResult(true);
        }

        private readonly Func<ICommand, object[], Task> _executeFunc;
    }
}
