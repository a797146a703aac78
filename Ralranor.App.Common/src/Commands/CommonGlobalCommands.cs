/*
 * Implements the app-wide commands for support mail, password dialogs, invoice requests, route map
 * display and error-log mail, all resolving their services from the core app on demand. The
 * support-mail and log-mail commands follow one pattern: an outer command builds an inner
 * AsyncCommand, hands it to the shared command progress view model, awaits its Execute and only
 * then acts on results the inner command wrote into captured variables. SendInvoice checks the
 * currency code and the user's standard address before requesting the invoice mail, and it reports
 * the outcome in an info dialog. Localized texts all come through GetResString from the resources
 * cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Services;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.ViewModels.Pdf;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Menus;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.Payment.Braintree;
using Ralranor.App.Module.Payment.LogPay;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Orders;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.TicketingApp.Contracts;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.UITest.Shared;
using Xamarin.Essentials;
using Command = Ralranor.App.Core.Architecture.Command;

namespace Ralranor.App.Common.Commands
{
    /// <summary>
    /// Holds only the core app, presenter and resource cache as fields; every other service is
    /// looked up through the core app when a command or method runs.
    /// </summary>
    public class CommonGlobalCommands : IGlobalCommands
    {
        private readonly ICoreApp _coreApp;
        private readonly IPresenter _presenter;
        private readonly IResourcesCacheService _resourcesCacheService;

        /// <summary>
        /// serviceHelper and logsService are not stored in fields; they stay reachable only because
        /// the SupportMailCommand lambda captures them.
        /// </summary>
        public CommonGlobalCommands(ICoreApp coreApp, IPresenter presenter, IResourcesCacheService resourcesCacheService, IServiceHelper serviceHelper, ILogsService logsService)
        {
            this._coreApp = coreApp;
            this._presenter = presenter;
            this._resourcesCacheService = resourcesCacheService;

            this.SupportMailCommand = new AsyncCommand(async (sender, parameters) =>
            {
                var preparingEmailText = this.GetResString(Text.PREPARING_EMAIL);

                // These locals are filled inside the inner command and read after it completes, so
                // they must be declared outside both lambdas.
                string emailAddress = "";
                string emailSubject = "";
                string emailFullBody = "";
                List<string> logsFilePath = new List<string>();

                AsyncCommand emailCommand = new AsyncCommand(async (cmd, cmdParam) =>
                {
                    cmd.Status = preparingEmailText;

                    emailAddress = this.GetResString(Text.HELP_EMAIL_SUPPORT);

                    // A non-blank string as the first command parameter replaces the default
                    // support address, while null, blank or non-string values keep the resource
                    // address.
                    if (parameters.FirstOrDefault() is string mailAddress
                        && !string.IsNullOrWhiteSpace(mailAddress))
                    {
                        emailAddress = mailAddress;
                    }

                    emailSubject = this.GetResString(Text.HELP_EMAIL_SUBJECT);

                    var emailBody = this.GetResString(Text.HELP_EMAIL_BODY);

                    var systemInformation = await GetSupportMailSystemText();

                    emailFullBody = emailBody + systemInformation;

                    // Fehlerlogs für den Anhang
                    if (logsService.GetLogs(LogsType.Crash).HasLogs)
                    {
                        // The log and crash paths are added separately, and each is skipped when
                        // blank, so the attachment array may hold zero, one or two files.
                        ErrorLogsTextResult logsFilePathResult = logsService.GetTextFilePath(LogsType.Crash);
                        if (!string.IsNullOrWhiteSpace(logsFilePathResult.LogsFilePath))
                            logsFilePath.Add(logsFilePathResult.LogsFilePath);

                        if (!string.IsNullOrWhiteSpace(logsFilePathResult.CrashesFilePath))
                            logsFilePath.Add(logsFilePathResult.CrashesFilePath);
                    }

                    // The inner command reports success unconditionally; only an exception thrown
                    // before this point would keep the mail from being written.
                    cmd.Successfull = true;
                });

                var progress = this._coreApp.GetService<ICommandProgressViewModel>();
                progress.Command = emailCommand;
                progress.RedirectExternal = true; // Keineswegs andere Anwendungen öffnen, welche auf Fehlerlogs zugreiffen müssten (Open und Save), da spätestens nach Verlassen der Anwendung alle temporären Logdaten gelöscht sind
                // Execute is awaited here, so by the next check the captured address, subject,
                // body and attachment list are complete.
                await emailCommand.Execute();

                if (emailCommand.Successfull)
                {
                    // Exactly one recipient is passed, and the collected log files go along as
                    // attachments.
                    await serviceHelper.WriteEmail(new[] { emailAddress }, emailSubject, emailFullBody, logsFilePath.ToArray());
                }
            });


            this.PasswordForgottenCommand = new AsyncCommand(async cmdParams =>
            {
                string emailAddress = "";
                // A null parameter array or a non-string first element leaves the address empty,
                // so the dialog opens with no prefilled email.
                string email = cmdParams?.FirstOrDefault() as string;
                if (email != null)
                {
                    emailAddress = email;
                }

                var viewModel = this._coreApp.GetService<IForgotPasswordViewModelFactory>().Create(this._coreApp);
                viewModel.SetEmailAddress(emailAddress);
                await this._presenter.PresentDialogAsync(viewModel);
            });
            // Both properties refer to the same command instance, so the two actions behave
            // identically.
            this.ChangePasswordCommand = this.PasswordForgottenCommand; // 'PasswordForgottenCommand' deckt auch die Passwortänderung ab
        }

        /// <summary>
        /// Rechnungsanfrage initiieren; zuvor wird eine Kundenaddresse angelegt, falls noch keine vorhanden ist.
        /// </summary>
        public async Task SendInvoice(IViewModel currentViewModel, long orderNumber, string currencyCode)
        {
            ITicketingServiceApp ticketingService = this._coreApp.GetService<ITicketingServiceApp>();

            // Only CreateNewAddressWithUserInteraction is called on this service, and only in the
            // branch without a standard address.
            AuslagernTicketingModul.IUserService userService = this._coreApp.GetService<AuslagernTicketingModul.IUserService>();

            // Prüfe ob Bezahlung/Ticket mit Stripes erfolgt ist
            if (currencyCode == null || !currencyCode.Contains("STR"))
            {
                //Prüfe ob für den Kunden bereits eine Kundenaddresse existiert.
                if (ticketingService.Session.User.Addresses.FirstOrDefault(a => a.AddressType == AddressType.Standard) == null)
                {
                    var addressMessage = this.GetResString(Text.CREATE_NEW_ADDRESS__FROM_WALLET_DIALOG);
                    var alertMessage = this.GetResString(Text.ALERT);
                    var okButtonLabel = this.GetResString(Text.OK);
                    var cancelButtonLabel = this.GetResString(Text.CANCEL);
                    var dialogResult = await this._presenter.ShowMessageAsync(addressMessage, alertMessage, 
                        UITestAutomation.CREATE_NEW_ADDRESS__FROM_WALLET, okButtonLabel, cancelButtonLabel);

                    // Any result other than 0 ends the method without sending an invoice request.
                    if (dialogResult == 0) //WEITER-Button
                    {
                        // After creation succeeds, the address list is checked again, and the
                        // request goes out only if a standard address now exists.
                        if (await userService.CreateNewAddressWithUserInteraction(true))
                        {
                            //Mit Erfolg angelegt
                            if (ticketingService.Session.User.Addresses.FirstOrDefault(a => a.AddressType == AddressType.Standard) != null)
                            {
                                await RequestInvoice();
                            }
                        }
                    }
                }
                else
                {
                    await RequestInvoice();
                }
            }
            else
            {
                var infoDialogVm = this._coreApp.GetService<IErrorDialogViewModel>();
                // The button list starts empty and is filled after Setup but before the dialog is
                // presented.
                var items = new ObservableList<MenuItem>();

                var messageText = this.GetResString(Text.NO_INVOICE_FOR_STRIPES_TICKET);

                infoDialogVm.Setup("", messageText, UITestAutomation.NO_INVOICE_FOR_STRIPES_TICKET, items);
                // Both this close command and the OK button dismiss the same dialog view model.
                infoDialogVm.CloseDialogCommand = new AsyncCommand(async () =>
                {
                    await this._presenter.DismissDialogAsync(infoDialogVm);
                });

                //Abbrechen-Button
                var cancelButton = new StyledButtonMenuItem(this._coreApp)
                { TestAutomationId = infoDialogVm.ErrorDialogAcceptButtonAutomationId, Title = this.GetResString(Text.OK) };
                cancelButton.ButtonCommand = new AsyncCommand(cancelButton, async () =>
                {
                    await this._presenter.DismissDialogAsync(infoDialogVm);
                });
                items.Add(cancelButton);

                await this._presenter.PresentDialogAsync(infoDialogVm);

            }

            // A local function, so it can use orderNumber, currentViewModel and ticketingService
            // from the enclosing method without passing them.
            async Task RequestInvoice()
            {
                bool isRequestInvoiceSuccessful = false;
                AsyncCommand requestInvoice = new AsyncCommand(async (cmd, cmdParam) =>
                {
                    IResult<EmptyContent, RequestInvoiceError> result = await ticketingService.SendInvoiceMail(orderNumber);
                    // The chained assignment sets the command's success flag and the captured
                    // local in one step, and the local is read after Execute returns.
                    cmd.Successfull = isRequestInvoiceSuccessful = result.Success;
                });

                var progress = this._coreApp.GetService<ICommandProgressViewModel>();
                progress.Command = requestInvoice;
                progress.Status = this.GetResString(Text.SEND_INVOICE);
                await requestInvoice.Execute();

                // The caller's view model is dismissed before the result dialog is presented,
                // whether the request succeeded or failed.
                await this._presenter.DismissDialogAsync(currentViewModel);
                string messageText = isRequestInvoiceSuccessful
                    ? this.GetResString(Text.SEND_INVOICE_SUCCESSFULL)
                    : this.GetResString(Text.SEND_INVOICE_ERROR);

                var automationId = isRequestInvoiceSuccessful
                    ? UITestAutomation.SEND_INVOICE_SUCCESSFULL
                    : UITestAutomation.SEND_INVOICE_ERROR;
                var infoDialogVm = this._coreApp.GetService<IInfoDialogViewModel>();
                // The same localized text is passed as both of the first two arguments.
                infoDialogVm.Setup(messageText,
                    messageText,
                    automationId,
                    -1);
                await this._presenter.PresentDialogAsync(infoDialogVm);
            }
        }

        /// <summary>
        /// Builds the system summary that is appended to support and log emails, and it can trigger
        /// a network update of user data.
        /// </summary>
        public async Task<string> GetSupportMailSystemText()
        {
            var systemInfoHelper = this._coreApp.GetService<ISystemInfoHelper>();
            var ticketingService = this._coreApp.GetService<ITicketingServiceApp>();
            string userInfo = "";
            string loginStatus = "";
            // The null-conditional chain makes a missing service, session or credentials count the
            // same as being logged out.
            if (!string.IsNullOrWhiteSpace(ticketingService?.Session?.Credentials?.Email))
            {
                userInfo = ", Benutzer E-Mail: " + ticketingService.Session?.Credentials?.Email;

                // The customer number is fetched only when it is blank, and it is checked again
                // afterwards, so a failed update simply omits it.
                if (string.IsNullOrWhiteSpace(ticketingService.Session.User.CustomerNumber))
                {
                    await ticketingService.UpdateUserData(null);
                }
                if (!string.IsNullOrWhiteSpace(ticketingService.Session.User.CustomerNumber))
                {
                    userInfo += ", Kundennummer: " + ticketingService.Session.User.CustomerNumber;
                }
            }
            else
            {
                // When no email is known, this suffix goes right after the OS value and userInfo
                // stays empty.
                loginStatus = " ne";
            }
            // For example, a logged-in user gives "Info zur App: Version=V, OS=O, Gerätetyp=D,
            // Benutzer E-Mail: E, Kundennummer: K", with V, O, D, E and K taken from the helper
            // and the session.
            string systemText = "Info zur App: Version=" + systemInfoHelper.GetAppVersion() 
                + ", OS=" + systemInfoHelper.GetOperationSystemVersion() + loginStatus + ", Gerätetyp=" + systemInfoHelper.GetDeviceName() + userInfo;
            return systemText;
        }

        public ICommand SupportMailCommand { get; }

        /// <summary>
        /// Passwort vergessen-Befehl
        /// </summary>
        public ICommand PasswordForgottenCommand { get; }
        public ICommand ChangePasswordCommand { get; }

        public ICommand SendErrorLogsCommand { get; }
        /// <summary>
        /// Each call returns a new command bound to the given parent, and every execution resolves
        /// a fresh PDF view model.
        /// </summary>
        public ICommand GetOpenRouteMapCommand(MonitoredObject parent = null)
        {
            // Keine Weiterleitung zum Herunterladen, sondern direkte Bereitstellung in einem PDF-Viewer
            return new AsyncCommand(parent, async () =>
            {
                IContentCachePdfViewModel webUrl = this._coreApp.GetService<IContentCachePdfViewModel>();
                webUrl.Setup("Liniennetzplan", "pdf", "pdf");
                await this._presenter.PresentDialogAsync(webUrl);
            });
        }

        /// <summary>
        /// The logs service is resolved when the command is created, not when it runs, and the
        /// recipient address is fixed at creation time.
        /// </summary>
        public ICommand CreateErrorLogsSendCommand(string mailAddress, MonitoredObject parent = null)
        {
            ILogsService logsService = this._coreApp.GetService<ILogsService>();
            var command = new AsyncCommand(parent, async (s, param) =>
            {
                var preparingEmailText = this.GetResString(Text.PREPARING_EMAIL);

                AsyncCommand emailCommand = new AsyncCommand(async (cmd, cmdParam) =>
                {
                    cmd.Status = preparingEmailText;

                    var systemInformation = await GetSupportMailSystemText();
                    // Unlike SupportMailCommand, the mail is composed and sent by the logs service
                    // itself, which receives the system summary as extra text.
                    bool sendSuccess = await logsService.SendLogsViaMail(new[] { mailAddress }, systemInformation);

                    cmd.Successfull = sendSuccess;
                    // The failure dialog is shown from inside the inner command, while the
                    // progress view model is still tracking it.
                    if (!sendSuccess)
                    {
                        var text = this.GetResString(Text.ALERT_UNKNOWN_ERROR);
                        var vm = this._coreApp.GetService<IInfoDialogViewModel>();
                        vm.Setup(text, text, UITestAutomation.UNKNOWN_ERROR, -1);
                        await this._presenter.PresentDialogAsync(vm);
                    }

                });

                var progress = this._coreApp.GetService<ICommandProgressViewModel>();
                progress.Command = emailCommand;
                progress.RedirectExternal = true; // Keineswegs andere Anwendungen öffnen, welche auf Fehlerlogs zugreiffen müssten (Open und Save), da spätestens nach Verlassen der Anwendung alle temporären Logdaten gelöscht sind
                await emailCommand.Execute();
            });

            return command;
        }

        /// <summary>
        /// Every localized text in this class comes through this single lookup in the resources
        /// cache.
        /// </summary>
        private string GetResString(ITextResource resEnum)
        {
            return this._resourcesCacheService.GetResString(resEnum);
        }
    }
}
