/*
 * Registers PayPal as a pay method behind a progress dialog. Unless the caller passes its own
 * execute function, the constructor builds one that checks connectivity, runs
 * PayPalHelper.AddPayPal inside an inner AsyncCommand handed to ICommandProgressViewModel, shows
 * an info dialog when there was no connection, and stores the outcome in RegistrationSuccessful.
 * OnExecute runs that built function; a caller-supplied one is only passed to the base
 * constructor.
 */
using System;
using System.Threading.Tasks;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Common.Payment;
using Ralranor.App.Module.Ticketing;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.UITest.Shared;

namespace Ralranor.App.Common.Commands
{
    public class AddPayPalCommand : AsyncCommand
    {
        private readonly ICoreApp _coreApp;

        /// <summary>
        /// Set only when no function was passed in; it stays null otherwise, and OnExecute then
        /// returns a completed task.
        /// </summary>
        private readonly Func<ICommand, object[], Task> _executeFunc;

        /// <summary>
        /// Written once the built function finishes: false when the connection check failed or
        /// PayPal registration returned false.
        /// </summary>
        public bool RegistrationSuccessful { get; private set; }

        public AddPayPalCommand(ICoreApp coreApp, PayMethodType type, IPayMethodsViewModel payMethodsViewModel, Func<ICommand, object[], Task> executeFunc = null)
            : base(executeFunc)
        {
            _coreApp = coreApp;

            if (executeFunc == null)
            {
                _executeFunc = async (command, objects) =>
                {
                    var connectivityChecker = coreApp.GetService<IConnectivityChecker>();
                    var noConnection = false;
                    var payPalResult = false;

                    // The inner command records its outcome in the captured locals noConnection
                    // and payPalResult, so the outer function can act after it completes.
                    var paypalCommand = new AsyncCommand(async (cmd, parameters) =>
                    {
                        var connectionCheckResult = await connectivityChecker.CheckConnectionAsync();

                        if (connectionCheckResult == ConnectivityError.Success)
                        {
                            payPalResult = await PayPalHelper.AddPayPal(coreApp, type, payMethodsViewModel);
                            // The progress view model reads Successfull in After to choose the
                            // done or aborted visuals.
                            cmd.Successfull = payPalResult;
                        }
                        else
                        {
                            noConnection = true;
                        }

                    })
                    {
                        Status = string.Format(payMethodsViewModel.GetResString(Text.REGISTER_PAY_METHOD_IN_PROGRESS),
                            payMethodsViewModel.GetResString(Text.PAYPAL))
                    };

                    var viewModel = coreApp.GetService<ICommandProgressViewModel>();
                    // Assigned before Execute so the view model has already added its Before and
                    // After tasks to the command when it runs.
                    viewModel.Command = paypalCommand;
                    viewModel.RedirectExternal = true;
                    await paypalCommand.Execute();
                    
                    if (noConnection)
                    {
                        var noConnectionText = payMethodsViewModel.GetResString(Text.NO_INTERNET_CONNECTION_ERROR);
                        IInfoDialogViewModel noConnVm = coreApp.GetService<IInfoDialogViewModel>();
                        noConnVm.Title = noConnectionText;
                        noConnVm.Text = noConnectionText;
                        noConnVm.TestAutomationId = UITestAutomation.NO_INTERNET_CONNECTION_ERROR;
                        noConnVm.YPosition = -1;
                        await payMethodsViewModel.Presenter.PresentDialogAsync(noConnVm);
                    }

                    RegistrationSuccessful = payPalResult;
                };
            }
        }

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
