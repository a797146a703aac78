/*
 * Builds a dialog menu for changing the account password: three password inputs, a placeholder and
 * a button, served through an in-memory data source. Every text change in the two new-password
 * fields re-runs CheckAllFieldsForValidInput, which keeps the button's enabled state in step with
 * required input; the comparison of the two new passwords only switches on after the first press.
 * On press, the typed current password is matched against the session's password before the
 * ticketing service is asked to change it, and the outcome is shown in an info dialog. Password
 * rules are loaded once the view finishes presenting.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.BaseTypes;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.Models;
using Ralranor.App.UITest.Shared;
using Ralranor.Api.Core.Extensions;
using Xamarin.Essentials;
using Ralranor.App.Core;
using Ralranor.App.Core.Services;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Common.UserTracker;

namespace Ralranor.App.Common.ViewModels.Settings
{
    public class ChangePasswordViewModel : MenuViewModel, IChangePasswordViewModel
    {
        readonly StyledButtonMenuItem _changePasswordButton;
        readonly TextInputItem _newPasswordInput;
        readonly IPasswordChecker _passwordChecker;
        readonly TextInputItem _repeatNewPasswordInput;
        /// <summary>
        /// Starts false and is set to true on the first button press; nothing resets it, so from
        /// then on every text change also runs the password comparison.
        /// </summary>
        bool _isValidityCheckEnabled;
        
        public ChangePasswordViewModel(
            ICoreApp coreApp, 
            IPasswordChecker passwordChecker, 
            Module.TicketingApp.ITicketingServiceApp ticketingService) : base(coreApp)
        {

            // Called with the field's initial false value, before any input item has been built.
            EnableOrDisableValidityCheck(_isValidityCheckEnabled);
            this._passwordChecker = passwordChecker;

            BackImage = CommonImageRessource.ICON_NAV_BACK;

            BackCommand = new AsyncCommand(async () =>
            {
                await Presenter.DismissDialogAsync(this);
            });

            Header = GetResString(Text.CHANGE_PASSWORD);

            // Captured once at construction; the typed current password is later compared against
            // this snapshot, not against the session value at press time.
            var currentPassword = ticketingService?.Session?.Credentials?.Password;

            var oldPasswordInput = new StyledTextInputMenuItem(CoreApp, null, null)
            {
                Title = GetResString(Text.CURRENT_PASSWORD),
                Hint = GetResString(Text.CURRENT_PASSWORD),
                HintId = Text.CURRENT_PASSWORD,




                HidePasswordImage = CommonImageRessource.ICON_INPUT_PASSWORD_NOVIEW,
                ShowPasswordImage = CommonImageRessource.ICON_INPUT_PASSWORD_VIEW,
                Type = TextInputTyp.Password,
                RequestFocus = true,
                LastItem = false
            };
            _newPasswordInput = new StyledTextInputMenuItem(CoreApp, null, null)
            {
                Title = GetResString(Text.NEW_PASSWORD),
                Hint = GetResString(Text.NEW_PASSWORD),
                HintId = Text.NEW_PASSWORD,




                HidePasswordImage = CommonImageRessource.ICON_INPUT_PASSWORD_NOVIEW,
                ShowPasswordImage = CommonImageRessource.ICON_INPUT_PASSWORD_VIEW,
                Type = TextInputTyp.Password,
                InputValidControlFunction = (input) =>
                {
                    // Without a password checker this falls back to a false result with no error.
                    return _passwordChecker?.CheckPassword(input) ?? (false, null);
                },
                LastItem = false
            };
            _repeatNewPasswordInput = new StyledTextInputMenuItem(CoreApp, null, null)
            {
                Title = GetResString(Text.REPEAT_NEW_PASSWORD),
                Hint = GetResString(Text.REPEAT_NEW_PASSWORD),
                HintId = Text.REPEAT_NEW_PASSWORD,




                HidePasswordImage = CommonImageRessource.ICON_INPUT_PASSWORD_NOVIEW,
                ShowPasswordImage = CommonImageRessource.ICON_INPUT_PASSWORD_VIEW,
                Type = TextInputTyp.Password,
                InputValidControlFunction = (input) =>
                {
                    return _passwordChecker?.CheckPassword(input) ?? (false, null);
                },
                LastItem = true
            };

            var changePasswordCommand = new AsyncCommand(async () =>
            {
                // Turning the check on here means a press with mismatched new passwords shows the
                // comparison error even if no text changed since the last edit.
                _isValidityCheckEnabled = true;
                EnableOrDisableValidityCheck(_isValidityCheckEnabled);

                if (CheckAllFieldsForValidInput())
                {
                    // The second test keeps a missing session or missing credentials from reaching
                    // ChangePassword below, which dereferences Session.Credentials directly.
                    if (oldPasswordInput.Text == currentPassword &&
                        ticketingService?.Session?.Credentials?.Password != null)
                    {
                        oldPasswordInput.Error = null;
                        oldPasswordInput.ErrorEnabled = false;

                        // Rejects a new password identical to the current one before any service
                        // call is made.
                        if (currentPassword == _newPasswordInput.Text)
                        {
                            await ShowErrorDialogAsync(GetResString(Text.PASSWORD_CHANGE_EQUAL_ERROR),
                                UITestAutomation.PASSWORD_CHANGE_EQUAL_ERROR);
                        }
                        else
                        {
                            // The old password sent is the session's, which at this point equals
                            // the typed one.
                            var changePasswordResult = await ticketingService.ChangePassword(
                                ticketingService.Session.Credentials.Password, _newPasswordInput.Text);


                            var actualResult = changePasswordResult;

                            if (actualResult.Success)
                            {
                                await ShowErrorDialogAsync(GetResString(Text.PASSWORD_CHANGE_SUCCESSFULL), UITestAutomation.PASSWORD_CHANGE_SUCCESSFULL);
                            }
                            else
                            {
                                await ShowErrorDialogAsync(GetResString(Text.PASSWORD_CHANGE_ERROR), UITestAutomation.PASSWORD_CHANGE_ERROR);
                            }
                        }
                    }
                    else
                    {
                        // A mismatch marks only the current-password field; the new-password
                        // fields keep whatever error state the comparison gave them.
                        oldPasswordInput.Error = new MenuItemError
                        {
                            Error = Text.PASSWORD_CHANGE_ERROR
                        };

                        oldPasswordInput.ErrorEnabled = true;
                    }

                    // Runs after every press that passed field validation, whatever the outcome,
                    // and is not awaited; if no tracker service is registered it is skipped.
                    var userTrackerHelper = CoreApp.GetService<IUserTrackerHelper>();
                    userTrackerHelper?.EvaluateTextInputItems(MenuItems.OfType<TextInputItem>().ToList()).DoNotWait(CoreApp.AppLog);
                }
            });

            _changePasswordButton = new StyledButtonMenuItem(CoreApp, ButtonColorsModel.DEFAULT, null)
            {
                Title = GetResString(Text.CHANGE_PASSWORD),
                ButtonCommand = changePasswordCommand
            };

            // Only the two new-password fields re-run validation on edit; the current-password
            // field is checked against the snapshot on press only.
            _newPasswordInput.TextChanged += (s, e) => { CheckAllFieldsForValidInput(); };
            _repeatNewPasswordInput.TextChanged += (s, e) => { CheckAllFieldsForValidInput(); };

            var inputList = new ObservableList<MenuItem>
            {
                oldPasswordInput,
                _newPasswordInput,
                _repeatNewPasswordInput,
                new StyledPlaceholderMenuItem(CoreApp, null),
                _changePasswordButton,
            };

            MenuItems = new InMemoryDataSource<MenuItem>(inputList);
        }

        /// <summary>
        /// Password rules are loaded before the base notification runs; without a checker this step
        /// is skipped.
        /// </summary>
        protected override async Task OnNotifyPresentationCompletedAsync()
        {
            if (_passwordChecker != null)
            {
                await _passwordChecker.LoadPasswordRulesAsync();
            }

            await base.OnNotifyPresentationCompletedAsync();
        }

        /// <summary>
        /// Sets the button's enabled state from the required-input check alone, then decides the
        /// return value. Before the first press it returns false. Once the check is on, if both
        /// new-password fields pass their own rule check their texts must also compare equal and
        /// CheckAllTextFields must pass; otherwise CheckAllTextFields decides alone.
        /// </summary>
        private bool CheckAllFieldsForValidInput()
        {
            var inputValid = CheckAllRequiredTextItemsForInput();
            _changePasswordButton.IsEnabled = inputValid;
            var isValid = false;

            if (inputValid && _isValidityCheckEnabled)
            {
                if (_newPasswordInput.IsInputValid && _repeatNewPasswordInput.IsInputValid)
                {
                    var (passwordsAreEqual, error) = _passwordChecker?.ComparePasswords(_newPasswordInput.Text, _repeatNewPasswordInput.Text)
                                                     ?? (false, null);

                    // One error object is shared by both fields; with no checker,
                    // passwordsAreEqual is false and both fields show an error whose message is
                    // null.
                    var menuItemError = new MenuItemError
                    {
                        Error = error?.Error
                    };

                    _newPasswordInput.Error = menuItemError;
                    _newPasswordInput.ErrorEnabled = !passwordsAreEqual;

                    _repeatNewPasswordInput.Error = menuItemError;
                    _repeatNewPasswordInput.ErrorEnabled = !passwordsAreEqual;

                    isValid = passwordsAreEqual && CheckAllTextFields();
                }
                else
                {
                    isValid = CheckAllTextFields();
                }
            }

            return isValid;
        }

        /// <summary>
        /// Used for success and failure messages alike; the same text is passed as both of Setup's
        /// first two arguments.
        /// </summary>
        private async Task ShowErrorDialogAsync(string error, UITestAutomation.Id testAutomationId)
        {
            var infoDialogVm = CoreApp.GetService<IInfoDialogViewModel>();
            infoDialogVm.Setup(error, error, testAutomationId);
            await Presenter.PresentDialogAsync(infoDialogVm, presentationConfig: null);
        }
    }
}
