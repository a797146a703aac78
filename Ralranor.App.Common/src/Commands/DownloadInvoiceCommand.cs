/*
 * Downloads one combined invoice PDF for a list of order numbers by polling a web API until the
 * server reports the export as ready, then reading the file bytes. If no execute delegate is
 * supplied, the constructor builds a default one. That delegate cancels any earlier run, checks
 * connectivity and runs the polling loop on a thread-pool task inside a progress-tracked inner
 * command. It then turns the outcome code into a localized error dialog. Each run captures its own
 * CancellationTokenSource, so Cancel can stop polling and suppress the dialog. Results are read
 * afterwards from PdfData, PdfName and IsSuccessful.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Menus;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.Module.VasWebApi.WebApi;
using Ralranor.App.UITest.Shared;
using static Ralranor.App.Common.MenuItems.StyledButtonMenuItem;

namespace Ralranor.App.Common.Commands
{
    public class DownloadInvoiceCommand : AsyncCommand
    {
        /// <summary>
        /// Polling stops once the accumulated time exceeds 420000 ms, which is seven minutes; each
        /// iteration adds both the request duration and the fixed delay.
        /// </summary>
        const long MaximumTimeInMs = 420000;
        /// <summary>
        /// The check uses greater-than, so the loop ends on the sixth consecutive failed poll, not
        /// the fifth.
        /// </summary>
        const int NumberOfSubsequentFailedCalls = 5;
        const int RequestIntervalInMs = 1000;
        const string DefaultInvoiceName = "Rechnung";

        /// <summary>
        /// Outcome of one run; each non-zero value selects a different localized message for the
        /// error dialog.
        /// </summary>
        enum DownloadInvoicesErrorCodes
        {
            NoError = 0,
            UnknownError = 1,
            TimeLimitExceeded = 2,
            NoConnection = 3,
        }

        readonly IPresenter _presenter;
        readonly IResourcesCacheService _resourcesCacheService;
        readonly List<long> _orderNumberList;
        readonly Func<ICommand, object[], Task> _executeFunc;
        readonly IVasWebApi _webApi;

        /// <summary>
        /// Replaced on every Cancel, so each run holds its own instance and a later Cancel reaches
        /// only the run that captured the current one.
        /// </summary>
        private CancellationTokenSource _cts = new CancellationTokenSource();

        /// <summary>
        /// Set only by the default delegate, at the end of a run that was not cancelled.
        /// </summary>
        public bool IsSuccessful { get; private set; }

        public byte[] PdfData { get; private set; }
        public string PdfName { get; private set; }

        /// <summary>
        /// The order list must be non-empty, since the file name is built with Min and Max, which
        /// throw on an empty sequence.
        /// </summary>
        public DownloadInvoiceCommand(ICoreApp coreApp, List<long> orderNumberList, Func<ICommand, object[], Task> executeFunc = null) : base(executeFunc)
        {
            _presenter = coreApp.GetService<IPresenter>();
            _resourcesCacheService = coreApp.GetService<IResourcesCacheService>();
            _orderNumberList = orderNumberList;
            _executeFunc = executeFunc;
            _webApi = coreApp.GetService<IVasWebApi>();
            
            if(executeFunc == null)
            {
                _executeFunc = async (ICommand command, object[] objects) =>
                {
                    // Resolved on each run; a missing checker yields UnknownError instead of an
                    // exception.
                    var connectivityChecker = coreApp.GetService<IConnectivityChecker>();

                    var errorCode = DownloadInvoicesErrorCodes.NoError;

                    // Cancelling here renews the token source, so a later Cancel or Execute can make
                    // this run skip its error dialog and result.
                    Cancel(); // cancel a possible running download command
                    var cts = _cts;

                    // Handing this inner command to the progress view model lets the UI show the
                    // Status text that DownloadTask updates on every poll.
                    var downloadCommand = new AsyncCommand(async (cmd, parameters) =>
                    {
                        if (connectivityChecker == null)
                        {
                            errorCode = DownloadInvoicesErrorCodes.UnknownError;
                            return;
                        }

                        var error = await connectivityChecker.CheckConnectionAsync();

                        if(error == ConnectivityError.None)
                        {
                            // The captured cts is passed instead of the field, so a later Cancel
                            // that swaps the field still signals this loop.
                            errorCode = await Task.Run(() => DownloadTask(cmd, cts));
                        }
                        else
                        {
                            errorCode = DownloadInvoicesErrorCodes.NoConnection;
                        }
                    });

                    var progressVm = coreApp.GetService<ICommandProgressViewModel>();
                    progressVm.Command = downloadCommand;

                    await downloadCommand.Execute();

                    // A cancelled run returns without a dialog and leaves IsSuccessful at its
                    // previous value.
                    if(cts.IsCancellationRequested)
                    {
                        return;
                    }

                    if(errorCode != DownloadInvoicesErrorCodes.NoError)
                    {
                        string errorMessage = ""; 
                        switch (errorCode)
                        {
                            case DownloadInvoicesErrorCodes.UnknownError:
                                errorMessage = GetResString(Text.ALERT_UNKNOWN_ERROR);
                                break;
                            case DownloadInvoicesErrorCodes.TimeLimitExceeded:
                                errorMessage = GetResString(Text.EXPORT_INVOICES_TIMELIMIT_EXCEEDED_ERROR);
                                break;
                            case DownloadInvoicesErrorCodes.NoConnection:
                                errorMessage = GetResString(Text.NO_INTERNET_CONNECTION_ERROR);
                                break;
                      }

                        // The list is passed to Setup empty and filled afterwards with the single
                        // OK button, which dismisses the dialog.
                        var dialogItems = new ObservableList<MenuItem>();

                        var errorDialogVm = coreApp.GetService<IErrorDialogViewModel>();

                        errorDialogVm.Setup(GetResString(Text.ALERT), errorMessage, UITestAutomation.UNKNOWN_ERROR, dialogItems);

                        var confirmButtonMenuItem = new StyledButtonMenuItem(coreApp)
                        {
                            TestAutomationId = errorDialogVm.ErrorDialogAcceptButtonAutomationId,
                            Title = GetResString(Text.OK)
                        };

                        confirmButtonMenuItem.ButtonCommand = new AsyncCommand(confirmButtonMenuItem, async () =>
                        {
                            await _presenter.DismissDialogAsync(errorDialogVm);
                        });

                        dialogItems.Add(confirmButtonMenuItem);
                      
                        await _presenter.PresentDialogAsync(errorDialogVm);
                    }

                    IsSuccessful = errorCode == DownloadInvoicesErrorCodes.NoError;
                };
            }
        }

        /// <summary>
        /// Runs the stored delegate with this command as its first argument.
        /// </summary>
        protected override Task OnExecute(params object[] parameters)
        {
            if(_executeFunc == null)
            {
                return Task.FromResult(true);
            }

            return _executeFunc(this, parameters);
        }

        public void Cancel()
        {
            _cts?.Cancel();
            _cts = new CancellationTokenSource();
        }


        /// <summary>
        /// get a localized string
        /// </summary>
        string GetResString(ITextResource resEnum) => _resourcesCacheService.GetResString(resEnum);

        /// <summary>
        /// Returns NoError only when the state reaches Ready and the result download succeeds.
        /// Otherwise it returns TimeLimitExceeded if the time check tripped, and UnknownError in
        /// every other case, including cancellation and too many failures.
        /// </summary>
        async Task<DownloadInvoicesErrorCodes> DownloadTask(ICommand cmd, CancellationTokenSource cts)
        {
            long elapsedTime = 0;
            int numberOfFailedApiCalls = 0;
            string statusText = GetResString(Text.EXPORT_INVOICE_STATUS_TEXT);


            bool exceededMaximumTime = false;
            bool tooManyFailedCalls() => numberOfFailedApiCalls > NumberOfSubsequentFailedCalls;

            // The flag it sets is what lets the final return tell a timeout apart from the other
            // failures.
            bool hasExceededMaximumTime()
            {
                if (elapsedTime > MaximumTimeInMs)
                {
                    exceededMaximumTime = true;
                    return true;
                }
                return false;
            }

            DownloadInvoicesResponseModel result = null;
            // The same GUID is sent on every poll and on the final result request, so all calls
            // refer to one export job.
            var request = new DownloadInvoicesRequestModel
            {
                RequestGuid = Guid.NewGuid().ToString(),
                OrderNumbers = _orderNumberList
            };

            // do the request as long as no error occurred or the response is not ready or the maximum time is reached or the user canceled
            while (result?.State != DownloadInvoicesStates.Ready && !hasExceededMaximumTime() && !tooManyFailedCalls() && !cts.IsCancellationRequested)
            {
                var sw = Stopwatch.StartNew();
                var apiResult = await _webApi.DownloadInvoicesProgress(request);
                result = apiResult?.Content;

                sw.Stop();

                // update UI if the command is running and the result is ok
                if (result != null)
                {
                    // The resource is a format string with two placeholders, for example 3
                    // completed of 10 total.
                    cmd.Status = string.Format(statusText, result.InvoicesCompleted, result.TotalInvoices);
                }

                await Task.Delay(RequestIntervalInMs);

                // Example: a request that takes 250 ms adds 1250 ms, so at that pace the limit is
                // passed after about 336 polls.
                elapsedTime += sw.ElapsedMilliseconds + RequestIntervalInMs;

                // Any good poll resets the counter, so only an unbroken run of failures ends the
                // loop.
                if (!(apiResult?.Success ?? false)  // a failing api call is not successfull
                    || apiResult?.Content is null   // also no response means unsuccessful
                    || apiResult.Content.State == DownloadInvoicesStates.Null)   // a result of 0 means an error occurred in the backend
                {
                    numberOfFailedApiCalls++;
                }
                else
                {
                    numberOfFailedApiCalls = 0;
                }
            }

            if (result?.State == DownloadInvoicesStates.Ready) // read and build pdf
            {
                var downloadResult = await _webApi.DownloadInvoicesResult(request);
                if (downloadResult.Success)
                {
                    // The buffer is sized from the stream's Length, and the bytes are read in one
                    // ReadAsync call.
                    var contents = new byte[downloadResult.Content.Length];
                    await downloadResult.Content.ReadAsync(contents, 0, contents.Length);

                    // Example: a single order 101 gives "Rechnung_101.pdf", and orders 105 and 101
                    // give "Rechnung_101-105.pdf".
                    var fileName = $"{DefaultInvoiceName}_{_orderNumberList.Min()}.pdf";

                    if (_orderNumberList.Count > 1)
                    {
                        fileName = $"{DefaultInvoiceName}_{ _orderNumberList.Min()}-{_orderNumberList.Max()}.pdf";
                    }

                    cmd.Successfull = true;
                    PdfData = contents;
                    PdfName = fileName;
                    return DownloadInvoicesErrorCodes.NoError;
                }
            }

            // in any other case, the export failed
            cmd.Successfull = false;
            // A cancelled run also lands here, but its caller drops the result before any dialog
            // is shown.
            return exceededMaximumTime ? DownloadInvoicesErrorCodes.TimeLimitExceeded : DownloadInvoicesErrorCodes.UnknownError;
        }

    }
}
