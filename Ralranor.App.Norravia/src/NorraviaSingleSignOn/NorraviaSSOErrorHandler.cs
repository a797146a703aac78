/*
 * Turns single sign-on error codes into dialogs for the user. Both public handlers map the same
 * five codes to a localized message and a UI-test automation id, shown in a one-button info
 * dialog. They differ only in the text used when an account already exists. An inactive account
 * instead gets a two-choice message that can run a command supplied by the caller, and any other
 * code throws ArgumentOutOfRangeException.
 */
using System;
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Menus;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.UITest.Shared;
using Ralranor.App.UITest.Shared.Norravia;

namespace Ralranor.App.Norravia.NorraviaSingleSignOn
{
    public class NorraviaSSOErrorHandler
    {
        private readonly ICoreApp _coreApp;
        private readonly IPresenter _presenter;
        private readonly IResourcesCacheService _resourcesCacheService;

        public NorraviaSSOErrorHandler(ICoreApp coreApp, IPresenter presenter, IResourcesCacheService resourcesCacheService)
        {
            _coreApp = coreApp;
            _presenter = presenter;
            _resourcesCacheService = resourcesCacheService;
        }
        
        private string GetResString(ITextResource resEnum)
        {
            return _resourcesCacheService.GetResString(resEnum);
        }

        /// <summary>
        /// additionalErrorHandling is used only for AccountInactive and is ignored for every other
        /// code.
        /// </summary>
        public async Task HandleErrorWithCode(NorraviaSSOErrorCodes code, ICommand additionalErrorHandling = null)
        {
            switch (code)
            {
                case NorraviaSSOErrorCodes.AccountAlreadyExists:
                    await ShowInfoDialogVm(GetResString(NorraviaText.SSO_ACCOUNT_ALREADY_EXISTS),
                        UITestAutomationNorravia.SSO_ACCOUNT_ALREADY_EXISTS);
                    break;
                case NorraviaSSOErrorCodes.UserNameOrPasswordWrong:
                    await ShowInfoDialogVm(GetResString(Text.WRONG_USER_OR_PASSWORD),
                        UITestAutomation.Account.INVALID_CREDENTIALS);
                    break;
                case NorraviaSSOErrorCodes.AccountInactive:
                    await AccountInactive(additionalErrorHandling);
                    break;
                case NorraviaSSOErrorCodes.UnknownError:
                    await ShowInfoDialogVm(GetResString(Text.ALERT_UNKNOWN_ERROR),
                        UITestAutomation.UNKNOWN_ERROR);
                    break;
                case NorraviaSSOErrorCodes.WebApiException:
                    await ShowInfoDialogVm(GetResString(Text.WEBAPI_CONNECTION_ERROR),
                        UITestAutomationNorravia.WEBAPI_CONNECTION_ERROR);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(code), code, null);
            }
        }
        
        /// <summary>
        /// Same mapping as HandleErrorWithCode, except that AccountAlreadyExists uses the app-clip
        /// upgrade text. The automation id stays the same, so tests find either variant the same
        /// way.
        /// </summary>
        public async Task HandleAppClipUpgradeErrorWithCode(NorraviaSSOErrorCodes code, ICommand additionalErrorHandling = null)
        {
            switch (code)
            {
                case NorraviaSSOErrorCodes.AccountAlreadyExists:
                    await ShowInfoDialogVm(GetResString(NorraviaText.SSO_ACCOUNT_ALREADY_EXISTS_FOR_APPCLIP_UPGRADE),
                        UITestAutomationNorravia.SSO_ACCOUNT_ALREADY_EXISTS);
                    break;
                case NorraviaSSOErrorCodes.UserNameOrPasswordWrong:
                    await ShowInfoDialogVm(GetResString(Text.WRONG_USER_OR_PASSWORD),
                        UITestAutomation.Account.INVALID_CREDENTIALS);
                    break;
                case NorraviaSSOErrorCodes.AccountInactive:
                    await AccountInactive(additionalErrorHandling);
                    break;
                case NorraviaSSOErrorCodes.UnknownError:
                    await ShowInfoDialogVm(GetResString(Text.ALERT_UNKNOWN_ERROR),
                        UITestAutomation.UNKNOWN_ERROR);
                    break;
                case NorraviaSSOErrorCodes.WebApiException:
                    await ShowInfoDialogVm(GetResString(Text.WEBAPI_CONNECTION_ERROR),
                        UITestAutomationNorravia.WEBAPI_CONNECTION_ERROR);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(code), code, null);
            }
        }

        /// <summary>
        /// Passes the message to Setup for both text arguments, together with the items list. The
        /// accept button is added to that list after Setup, and the dialog is presented last.
        /// </summary>
        private async Task ShowInfoDialogVm(string message, IUITestAutomationId testAutomationId)
        {
            var items = new ObservableList<MenuItem>();
            var errorDialogVm = _coreApp.GetService<IErrorDialogViewModel>();
            errorDialogVm.Setup(message, message,
                testAutomationId, items);

            var acceptButton = new StyledButtonMenuItem(_coreApp)
            {
                TestAutomationId = errorDialogVm.ErrorDialogAcceptButtonAutomationId,
                Title = GetResString(Text.ACCEPT)
            };
            // The closure captures errorDialogVm, so pressing accept dismisses exactly the dialog
            // presented below.
            acceptButton.ButtonCommand = new AsyncCommand(acceptButton, () => _presenter.DismissDialogAsync(errorDialogVm));

            items.Add(acceptButton);
            await _presenter.PresentDialogAsync(errorDialogVm);
        }

        /// <summary>
        /// Offers the request-mail and OK choices, in that order. Only a result of 0 runs
        /// requestMailCommand, and when the command is null that choice does nothing further.
        /// </summary>
        private async Task AccountInactive(ICommand requestMailCommand)
        {
            var whoopsString = GetResString(Text.ALERT);
            var errorString = GetResString(Text.ACCOUNT_INACTIVE);
            var sendMail = GetResString(Text.REQUEST_CONFIRMATION_MAIL);
            var ok = GetResString(Text.OK);
            if (await _presenter.ShowMessageAsync(errorString, whoopsString,
                UITestAutomation.Account.ACCOUNT_INACTIVE, sendMail, ok) == 0)
            {
                requestMailCommand?.Execute();
            }
        }
    }
}
