/*
 * Lets a user request a password reset by email. Setup creates the request command, builds a list
 * of header, spacers, mail field and button as MenuItems, and runs a check at once when an address
 * is passed in. The button's enabled state follows required-field input on every text change,
 * while the full validity check only counts once the button has been pressed. The request checks
 * connectivity, calls ForgotPassword behind a spinner, shows either a success message or an error
 * dialog chosen by the error kind, and then dismisses this dialog.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.Api.Core.Extensions;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.UserTracker;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.InputValidation;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.UITest.Shared;
using Command = Ralranor.App.Core.Architecture.Command;
using AsyncCommand = Ralranor.App.Core.Architecture.Commands.AsyncCommand;

namespace Ralranor.App.Common.ViewModels
{
    /// <summary>
    /// Implements the <see cref="IForgotPasswordViewModel" />
    /// </summary>
    /// <seealso cref="Ralranor.App.Core.Menus.MenuViewModel" />
    public class ForgotPasswordViewModel : MenuViewModel, IForgotPasswordViewModel
    {
        #region Protected Fields

        /// <summary>
        /// Created in the constructor with default colors; its title, command, test id and enabled
        /// state are set later by SetupDataSource and CheckAllFieldsForValidInput.
        /// </summary>
        protected readonly StyledButtonMenuItem ChangePasswordButton;

        /// <summary>
        /// Stays false until the first button press and is never reset afterwards. Until then
        /// CheckAllFieldsForValidInput returns false even for a valid address.
        /// </summary>
        protected bool IsValidityCheckEnabled;

        #endregion

        #region Protected Properties

        /// <summary>
        /// The constructor assigns a placeholder item that SetupDataSource replaces, so text
        /// written before Setup does not carry over to the item that is displayed.
        /// </summary>
        protected TextInputItem MailTextInputItem { get; private set; }

        #endregion

        private readonly IUserTrackerHelper _userTrackerHelper;

        /// <summary>
        /// Sets Mail text input item line edit initialization.
        /// </summary>
        /// <param name="emailAdress"></param>
        public void SetEmailAddress(string emailAdress)
        {
            MailTextInputItem.Text = emailAdress;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ForgotPasswordViewModel" /> class.
        /// </summary>
        /// <param name="coreApp">The core application.</param>
        /// <param name="userTrackerHelper">The user tracker helper.</param>
        public ForgotPasswordViewModel(ICoreApp coreApp, IUserTrackerHelper userTrackerHelper = null) : base(coreApp)
        {
            _userTrackerHelper = userTrackerHelper;

            MailTextInputItem = new StyledTextInputMenuItem(CoreApp);
            ChangePasswordButton = new StyledButtonMenuItem(CoreApp, ButtonColorsModel.DEFAULT);

            BackImage = CommonImageRessource.ICON_NAV_BACK;
            // Back closes this view as a dialog through the presenter.
            BackCommand = new AsyncCommand(async () => await Presenter.DismissDialogAsync(this));

            Config.TitleStyle = MenuViewModelTitleStyle.Page;
        }

        /// <summary>
        /// Provides setup functionality
        /// </summary>
        /// <param name="successfulText">Successful message text parameter.</param>
        /// <param name="userMail">The user mail.</param>
        public void Setup(string successfulText, string userMail = null)
        {
            // Created before SetupDataSource because that method hands this command reference to
            // the button.
            ChangePasswordCommand = new AsyncCommand(async () =>
            {
                IsValidityCheckEnabled = true;

                // Turns on the base class's field validity checking, so the all-fields check below
                // reports real errors from now on.
                base.EnableOrDisableValidityCheck(IsValidityCheckEnabled);

                if (CheckAllFieldsForValidInput())
                {
                    await ChangePasswordTask(successfulText);
                }

                // Input tracking runs after every press, whether or not the request was sent, and
                // is not awaited.
                _userTrackerHelper?.EvaluateTextInputItems(MenuItems.OfType<TextInputItem>().ToList())
                        .DoNotWait(CoreApp.AppLog);
            });

            SetupDataSource(userMail);

            // With a prefilled address, this sets the button's enabled state at once; its result
            // is ignored here, since the validity flag is still false.
            if (!string.IsNullOrWhiteSpace(userMail))
            {
                CheckAllFieldsForValidInput();
            }
        }

        #region Protected Methods

        protected virtual async Task ChangePasswordTask(string successfulText)
        {
            var ticketingService = CoreApp.GetService<ITicketingServiceApp>();

            var connectivityChecker = CoreApp.GetService<IConnectivityChecker>();

            // These locals are written by the job closure and read after it completes; the
            // defaults describe a failed attempt with no specific error.
            var noConnection = false;

            var valid = false;

            var error = ForgotPasswordError.None;

            var job = new AsyncCommand(async (cmd, cmdParam) =>
            {
                var connectivityResult = await connectivityChecker.CheckConnectionAsync();
                // When the connection check fails, the request is skipped and only noConnection is
                // recorded, so error stays None.
                if (connectivityResult == ConnectivityError.None)
                {
                    var forgotPasswordResult = await ticketingService.ForgotPassword(MailTextInputItem.Text);
                    valid = forgotPasswordResult.Success;

                    cmd.Successfull = valid;
                    if (!valid)
                        error = forgotPasswordResult.SpecificError;
                }
                else
                {
                    noConnection = true;
                }
            });
            job.AddSpinner(CoreApp);

            await job.Execute();

            // The error text is chosen in this order: wrong email address first, then no
            // connection, otherwise a generic message. For example, offline gives valid false,
            // error None and noConnection true, which shows the no-internet message.
            if (valid)
            {
                var alert = GetResString(Text.ALERT);
                var ok = GetResString(Text.OK);
                await Presenter.ShowMessageAsync(successfulText,
                                                alert,
                                                UITestAutomation.REQUEST_NEW_PASSWORD_SUCCESSFUL,
                                                ok);
            }
            else
            {
                var errMessage = GetResString(Text.REQUEST_NEW_PASSWORD_ERROR);
                var automationId = UITestAutomation.REQUEST_NEW_PASSWORD_ERROR;

                if (error == ForgotPasswordError.EmailAddressWrong)
                {
                    errMessage = GetResString(Text.ERROR_EMAIL_ADDRESS_INVALID);
                    automationId = UITestAutomation.ERROR_EMAIL_ADDRESS_INVALID;
                }
                else
                {
                    if (noConnection)
                    {
                        errMessage = GetResString(Text.NO_INTERNET_CONNECTION_ERROR);
                        automationId = UITestAutomation.NO_INTERNET_CONNECTION_ERROR;
                    }
                }

                var dialog = CoreApp.GetService<IInfoDialogViewModel>();

                dialog.Title = errMessage;
                dialog.Text = errMessage;
                dialog.TestAutomationId = automationId;
                dialog.YPosition = -1;

                await Presenter.PresentDialogAsync(dialog);
            }

            // Runs after either the success message or the error dialog has been awaited, so the
            // view closes in both cases.
            await Presenter.DismissDialogAsync(this);
        }

        #endregion

        private ICommand ChangePasswordCommand { get; set; }

        public StyledTextMenuItem HeaderItem { get; private set; }

        protected virtual void AddItemsToDataSource()
        {
            // The order here is the display order: header, spacer, mail field, spacer, button.
            var dataSource = new ObservableList<MenuItem>
                             {
                                     HeaderItem,
                                     new StyledPlaceholderMenuItem(CoreApp),
                                     MailTextInputItem,
                                     new StyledPlaceholderMenuItem(CoreApp),
                                     ChangePasswordButton
                             };
            // Rechecks on every edit so the button's enabled state follows the input.
            MailTextInputItem.TextChanged += (s, e) =>
            {
                CheckAllFieldsForValidInput();
            };

            MenuItems = new InMemoryDataSource<MenuItem>(dataSource);
        }

        private void SetupDataSource(string userEmailAddress)
        {
            var inputDataValidation = CoreApp.GetService<InputDataValidation>();

            var platformService = CoreApp.GetService<IPlatformService>();
            HeaderItem = new StyledTextMenuItem
            {
                Text = GetResString(Text.REQUEST_NEW_PASSWORD_ENTER_MAIL),
                TextSize = platformService.GetPlatform() == Platform.Android ? 18f : 16f
            };

            var menuItemCreator = CoreApp.GetService<Common.MenuItems.Interfaces.IMenuItemCreator>();

            // A null address becomes an empty string; the text callback is empty because
            // TextChanged, wired later in AddItemsToDataSource, drives the checks.
            MailTextInputItem = menuItemCreator.EMailAddressTextInputItem(userEmailAddress ?? "",
                newText =>
                {
                });
            MailTextInputItem.TestAutomationId =
                UITestAutomation.ForgotPasswordView.ForgottenPasswordMailItemTestAutomationId;
            MailTextInputItem.LastItem = true;
            MailTextInputItem.RequestFocus = true;

            ChangePasswordButton.Title = GetResString(Text.REQUEST_NEW_PASSWORD);
            ChangePasswordButton.ButtonCommand = ChangePasswordCommand;
            ChangePasswordButton.TestAutomationId =
                UITestAutomation.ForgotPasswordView.ChangePasswordButtonTestAutomationId;

            AddItemsToDataSource();
        }

        /// <summary>
        /// The button's enabled state depends only on required input being present. The return
        /// value also needs the validity flag and all text fields passing. For example, with an
        /// address typed before the first press, the button is enabled but the method returns
        /// false.
        /// </summary>
        protected virtual bool CheckAllFieldsForValidInput()
        {
            var tfCheck = CheckAllRequiredTextItemsForInput();
            ChangePasswordButton.IsEnabled = tfCheck;
            return tfCheck && IsValidityCheckEnabled && CheckAllTextFields();
        }
    }
}
