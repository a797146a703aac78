/*
 * Sends a confirmation mail request and then tells the user the outcome in an info dialog. Without
 * an injected function, the default work builds an inner command, wrapped in a spinner, that first
 * checks connectivity and then calls the web API. Two local flags are captured in that command's
 * lambda and pick the dialog shown afterwards: a success text, a no-internet text, or a generic
 * error text, each with its own UI-test id. When a function is injected, it is passed to the base
 * class and this class adds no work of its own.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.WebApi;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.VasWebApi.Models.NorraviaSSO;
using Ralranor.App.UITest.Shared;
using Ralranor.App.UITest.Shared.Norravia;

namespace Ralranor.App.Norravia.Commands
{
    public class RequestConfirmMailCommand : AsyncCommand
    {
        /// <summary>
        /// Set only when no function was injected; it holds the default confirm-mail flow.
        /// </summary>
        private readonly Func<ICommand, object[], Task> _executeFunc;
        
        public RequestConfirmMailCommand(ICoreApp coreApp, Func<ICommand, object[], Task> executeFunc = null)
            : base(executeFunc)
        {
            if (executeFunc == null)
            {
                // Without an injected function, the default work runs when the command is
                // executed, with the parameters it is executed with.
                _executeFunc = (command, objects) =>
                    new AsyncCommand(async (c, param) =>
                {
                    var webApi = coreApp.GetService<IVasWebApi>();
                    var connectivityChecker = coreApp.GetService<IConnectivityChecker>();
                    
                    // Both flags are written inside the spinner command and read after it is
                    // awaited, so the dialog choice reflects the finished request.
                    bool success = false;
                    bool noConnection = false;

                    // Only NorraviaConfirmMailData as the first parameter sends anything; any
                    // other or no parameter shows no dialog.
                    var request = param.FirstOrDefault();
                    if (request is NorraviaConfirmMailData confirmMailData)
                    {
                        // The request runs only when the connectivity check returns NoError;
                        // otherwise noConnection is set and the web API is not called.
                        var requestCommand = new AsyncCommand(async (cmd, cmdParam) =>
                        {
                            if (await connectivityChecker.CheckConnectionAsync() == ConnectivityError.NoError)
                            {
                                var response = await webApi.NorraviaSendConfirmMail(confirmMailData);
                                success = response.Success;

                                // Reports the outcome on the inner command, so a failed response
                                // marks that command as unsuccessful.
                                cmd.Successfull = success;
                            }
                            else
                            {
                                noConnection = true;
                            }
                        });
                        
                        requestCommand.AddSpinner(coreApp);
                        await requestCommand.Execute();
                        
                        if (success)
                        {
                            var vm = coreApp.GetService<IInfoDialogViewModel>();
                            var successText = vm.GetResString(Text.SUCCESSFULL_SENDING_NORRAVIA_CONFIRM_MAIL);
                            vm.Setup(successText, successText, UITestAutomationNorravia.SUCCESSFULL_SENDING_NORRAVIA_CONFIRM_MAIL);
                            await vm.Presenter.PresentDialogAsync(vm);
                        }
                        else
                        {
                            var vm = coreApp.GetService<IInfoDialogViewModel>();
                            var errorText = vm.GetResString(Text.ERROR_SENDING_NORRAVIA_CONFIRM_MAIL);
                            var uiTestId = UITestAutomationNorravia.ERROR_SENDING_NORRAVIA_CONFIRM_MAIL;
                            if (noConnection)
                            {
                                errorText = vm.GetResString(Text.NO_INTERNET_CONNECTION_ERROR);
                                uiTestId = UITestAutomation.NO_INTERNET_CONNECTION_ERROR;
                            }
                            
                            vm.Setup(errorText, errorText, uiTestId);
                            await vm.Presenter.PresentDialogAsync(vm);
                        }
                    }
                }).Execute(objects);
            }
        }
        
        /// <summary>
        /// With an injected function, _executeFunc is null and this returns an already completed
        /// task.
        /// </summary>
        protected override Task OnExecute(params object[] parameters)
        {
            return _executeFunc == null ? Task.FromResult(true) : _executeFunc(this, parameters);
        }
    }
}
