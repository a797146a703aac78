/*
 * Logs a guest in with email and password during checkout, then returns to the stack entry below
 * the product dialog. The menu holds mail and password inputs, a login button and a
 * password-forgotten button, and each edit re-evaluates the form to switch the login button's
 * enabled state and title. Pressing login turns on validity checking and trims the mail. If every
 * field passes, it runs an inner command that checks connectivity and calls the ticketing login,
 * recording the outcome in local flags. Afterwards it does one of three things: tracks the user
 * and reloads the product dialog's pay method, shows a no-connection dialog, or passes a mapped
 * SSO error code to the error handler.
 */
using System;
using System.Linq;
using Ralranor.Api.Core.BaseTypes;
using Ralranor.Api.Core.Contracts;
using Ralranor.Api.Core.Extensions;
using Ralranor.App.Norravia.NorraviaSingleSignOn;
using Ralranor.App.Norravia.Commands;
using Ralranor.App.Norravia.Settings;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.Enquiry.Contracts;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.MenuItems.Interfaces;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.ProductPresentation.ProductDialog;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.UserTracker;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.BaseClasses;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.UITest.Shared;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Core.UserTracking;
using Ralranor.App.Module.Payment.LogPayApp;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.VasWebApi.Models.NorraviaSSO;

namespace Ralranor.App.Norravia.ViewModels
{
    public class NorraviaGuestCheckOutLoginViewModel : MenuViewModel, INorraviaGuestCheckOutLoginViewModel
    {
        readonly StyledButtonMenuItem _loginButton;
        readonly TextInputItem _mailItem;
        readonly TextInputItem _passwordItem;
        // enables or disables the validity check
        bool _isValidityCheckEnabled;            



        public NorraviaGuestCheckOutLoginViewModel(ICoreApp coreApp, 
                                              ITicketingServiceApp ticketingService, 
                                              IGlobalCommands globalCommands,
                                              NorraviaSSOErrorHandler ssoErrorHandler,
                                              ITimeService timeService,
                                              IConnectivityChecker connectivityChecker,
                                              IUserTracker userTracker)
            : base(coreApp)
        {
            Title = GetResString(NorraviaText.MYBVG_TITLE);
            BackImage = CommonImageRessource.ICON_NAV_BACK;

            BackCommand = new AsyncCommand(async () => { await Presenter.DismissDialogAsync(this); });
            Header = GetResString(Module.Ticketing.Text.LOGIN);

            // LoginCommand is created before the items because the login button takes it in its
            // initializer. Its body reads _mailItem and _passwordItem, which are only assigned
            // further down, so it must not run before the constructor finishes.
            LoginCommand = new AsyncCommand(async () =>
            {
                // Validity checking stays off until the first login press, so typing before then
                // only updates the button. From here on, CheckAllFieldsForValidInput also runs the
                // full text field check.
                _isValidityCheckEnabled = true;
                EnableOrDisableValidityCheck(_isValidityCheckEnabled);

                // Trimming before validation keeps leading and trailing spaces out of both the
                // email check and the credentials, and writes the trimmed value back into the
                // field.
                _mailItem.Text = _mailItem.Text.Trim();

                // With the flag just set, this amounts to required input present and
                // CheckAllTextFields passing. If it fails, no login is sent, though the tracking
                // at the end still runs.
                if (CheckAllFieldsForValidInput())
                {
                    // These three locals are written by the inner command and read after it has
                    // been awaited. ssoErrorCode stays UnknownError when a failed login reports
                    // LoginError.None without a network-type error.
                    var isLoginSuccessfull = false;
                    var ssoErrorCode = NorraviaSSOErrorCodes.UnknownError;
                    var noConnection = false;

                    var loginCommand = new AsyncCommand(async (cmd, param) =>
                    {
                        cmd.StatusCode = Module.Ticketing.Text.LOGIN_IN_PROGRESS;
                        // With no connection the ticketing login is not attempted, and only
                        // noConnection is set.
                        var isConnected = await connectivityChecker.CheckConnectionAsync();

                        if (isConnected == ConnectivityError.None)
                        {
                            // The time difference update is started without being awaited, so the
                            // login request does not wait for it.
                            timeService.UpdateTimeDifferenceAsync().DoNotWait(CoreApp.AppLog);

                            Module.Ticketing.Contracts.User.ICredentials credentials = new Module.Ticketing.TicketingService.Models.Account.Credentials
                            {
                                Email = _mailItem.Text,
                                Password = _passwordItem.Text
                            };

                            var result = await ticketingService.Login(credentials, isAppClipUpgrade: false);
                            isLoginSuccessfull = result.Success;
                            cmd.Successfull = isLoginSuccessfull;

                            if (!result.Success)
                            {
                                // Network, timeout and transmission errors are checked before the
                                // specific login error. For example, a timeout together with
                                // WrongNameOrPassword still yields WebApiException.
                                if (result.CommonError == CommonError.NetworkError || result.CommonError == CommonError.TimeoutError || result.CommonError == CommonError.TransmissionError)
                                    ssoErrorCode = NorraviaSSOErrorCodes.WebApiException;
                                else
                                    switch (result.SpecificError)
                                    {
                                        case Module.Ticketing.Contracts.User.LoginError.None:
                                            break;
                                        case Module.Ticketing.Contracts.User.LoginError.WrongNameOrPassword:
                                            ssoErrorCode = NorraviaSSOErrorCodes.UserNameOrPasswordWrong;
                                            break;
                                        case Module.Ticketing.Contracts.User.LoginError.AccountInactive:
                                            ssoErrorCode = NorraviaSSOErrorCodes.AccountInactive;
                                            break;
                                        case Module.Ticketing.Contracts.User.LoginError.UnknownError:
                                            ssoErrorCode = NorraviaSSOErrorCodes.WebApiException;
                                            break;
                                        default:
                                            // A LoginError value not listed here throws out of the
                                            // inner command instead of producing an error code.
                                            throw new ArgumentOutOfRangeException("NorraviaLoginViewModel - LoginError nicht hinterlegt");
                                    }
                            }
                        }
                        else
                            noConnection = true;
                    });

                    // The progress view model receives the inner command before it executes. That
                    // command sets its StatusCode to the login-in-progress text first.
                    var commandProgressViewModel = CoreApp.GetService<ICommandProgressViewModel>();
                    commandProgressViewModel.Command = loginCommand;
                    await loginCommand.Execute();

                    if (isLoginSuccessfull)
                    {
                        // Track the user.
                        if (userTracker != null)
                        {
                            // Creating hash for user tracking.
                            var userTrackingHash = CoreApp.GetService<IUserTrackerHelper>()?.GenerateHashFromEmail(_mailItem.Text);
                            await userTracker.TrackUser(userTrackingHash);
                        }

                        // The first ProductDisplayViewModel in the presenter's stack is located,
                        // and the entry directly before it becomes the dismiss target. The product
                        // dialog then reloads its selected pay method without being awaited.
                        var productDialog = Presenter.CurrentViewModelStack.FirstOrDefault(p => p.GetType() == typeof(ProductDisplayViewModel)) as ProductDisplayViewModel;
                        var index = Presenter.CurrentViewModelStack.ToList().IndexOf(productDialog);

                        var gotoViewModelStackList = Presenter.CurrentViewModelStack.ElementAt(index - 1);

                        productDialog.LoadSelectedPayMethodAsync().DoNotWait(CoreApp.AppLog);

                        await Presenter.DismissDialogAsync(gotoViewModelStackList);
                    }
                    else if (noConnection)
                    {
                        var message = GetResString(Module.Ticketing.Text.NO_INTERNET_CONNECTION_ERROR);
                        var infoDialog = CoreApp.GetService<IInfoDialogViewModel>();
                        // The same message serves as both texts of the info dialog.
                        infoDialog.Setup(message, message, UITestAutomation.NO_INTERNET_CONNECTION_ERROR);

                        await Presenter.PresentDialogAsync(infoDialog);
                    }
                    else
                    {
                        // For every other failure, the handler receives the mapped code and a
                        // command that, when executed, requests a confirmation mail for the
                        // entered mail and password.
                        var confirmMailData = new NorraviaConfirmMailData(_mailItem.Text, _passwordItem.Text);

                        var errorHandlingCmd = new AsyncCommand(async (c, v) =>
                        {
                            await new RequestConfirmMailCommand(CoreApp, null).Execute(confirmMailData);
                        });

                        await ssoErrorHandler.HandleErrorWithCode(ssoErrorCode, errorHandlingCmd);
                    }
                }

                // Text input tracking runs after every press, including presses where validation
                // failed, unless no IUserTrackerHelper is registered.
                var track = CoreApp.GetService<IUserTrackerHelper>();
                if (track == null)
                    return;

                track.EvaluateTextInputItems(MenuItems.OfType<TextInputItem>().ToList()).DoNotWait(CoreApp.AppLog);
            });


            /// PasswordForgottenCommand
            /// 
            var pwForgottenCommand = new AsyncCommand(async () => { await globalCommands.PasswordForgottenCommand.Execute(_mailItem.Text); });


            var itemCreator = CoreApp.GetService<IMenuItemCreator>();

            // Both inputs start empty with no-op change callbacks. Form validation is attached
            // through TextChanged further below instead.
            _mailItem = itemCreator.EMailAddressTextInputItem(String.Empty, (string newText) => { });
            _passwordItem = itemCreator.PasswordTextInputItem(String.Empty, (string newPwd) => { });            
            _passwordItem.TestAutomationId = "PasswordTextInputTestAutomationId";
            _passwordItem.LastItem = true;

            // The button starts with the fill-out-form title. CheckAllFieldsForValidInput switches
            // it to the login title once all required items have input.
            _loginButton = new StyledButtonMenuItem(CoreApp)
            {
                TestAutomationId = "LoginButtonTestAutomationId",
                Title = LoginButtonEmptyForm,
                ButtonCommand = LoginCommand
            };

            var items = new ObservableList<MenuItem>()
            {
                _mailItem,
                _passwordItem,
                _loginButton,
                new StyledButtonMenuItem(CoreApp, Common.Models.ButtonColorsModel.THIRD_ACTION){TestAutomationId = "PasswordForgottenButtonTestAutomationId",
                    Title = GetResString(Module.Ticketing.Text.PASSWORD_FORGOTTEN), ButtonCommand = pwForgottenCommand},
            };

            // Each edit re-runs the form check only to update the login button; the returned value
            // is ignored here.
            _mailItem.TextChanged += (object s, EventArgs e) => { CheckAllFieldsForValidInput(); };
            _passwordItem.TextChanged += (object s, EventArgs e) => { CheckAllFieldsForValidInput(); };
            MenuItems = new InMemoryDataSource<MenuItem>(items);
        }

        /// <summary>
        /// Prefills the mail field. It must be called after construction, since the field is
        /// created in the constructor.
        /// </summary>
        public void Setup(string eMail)
        {
            _mailItem.Text = eMail;
        }

        string LoginButtonEmptyForm => GetResString(Module.Ticketing.Text.FILL_OUT_FORM);
        string LoginButtonText => GetResString(Module.Ticketing.Text.LOGIN);

        public ICommand LoginCommand { get; }


        /// <summary>
        /// Updates the button's enabled state and title from the required-input check on every
        /// call. It then returns true only when a login press has enabled validity checking and all
        /// text fields pass, so before the first press it always returns false.
        /// </summary>
        bool CheckAllFieldsForValidInput()
        {
            var formValid = CheckAllRequiredTextItemsForInput();

            _loginButton.IsEnabled = formValid;
            _loginButton.Title = formValid ? LoginButtonText : LoginButtonEmptyForm;

            return formValid && _isValidityCheckEnabled && CheckAllTextFields();            
        }
    }
}
