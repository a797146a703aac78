/*
 * Runs user-account flows against the ticketing session: saving profile data, creating or editing
 * addresses, opening the profile and address dialogs, and deleting the account. Each remote save,
 * create, edit or delete call is wrapped in an AsyncCommand, tracked by a progress view model or a
 * spinner. The lambda writes its outcome into a local variable that is read after Execute
 * completes. An info dialog then reports the result, using a text resource from UserServiceConfig
 * and a UI-test automation id. The session user held by the ticketing service is the reference for
 * both change detection and merging.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Contracts.UserInterface;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.Ticketing.ProductService;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;
using Ralranor.App.Module.VasWebApi.WebApi;
using Ralranor.App.Module.VasWebApi;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Core;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.UITest.Shared;
using TicketingModule = Ralranor.App.Module.Ticketing;

namespace Ralranor.App.Common.AuslagernTicketingModul
{
    public class UserService : IUserService
    {
        /// <summary>
        /// Text resources used for the progress status and for the result dialogs of profile and
        /// address saves.
        /// </summary>
        private readonly UserServiceConfig _config;
        private readonly ICoreApp _coreApp;
        /// <summary>
        /// Used only to query orders with active tickets before an account is deleted.
        /// </summary>
        private readonly IVasWebApi _webApi;
        /// <summary>
        /// Supplies the bundle ticket ids that filter the active-ticket query.
        /// </summary>
        private readonly IProductService _productService;
        /// <summary>
        /// Source of the session user and credentials, and target of the create, edit and delete
        /// calls.
        /// </summary>
        private readonly ITicketingServiceApp _ticketingService;
        private readonly IPresenter _presenter;
        private readonly IResourcesCacheService _resourcesCacheService;

        public UserService(ICoreApp coreApp, IPresenter presenter, IResourcesCacheService resourcesCacheService, UserServiceConfig config, IVasWebApi vasWebApi, IProductService productService, ITicketingServiceApp ticketingServiceApp)
        {
            _coreApp = coreApp;
            _presenter = presenter;
            _resourcesCacheService = resourcesCacheService;
            _config = config;
            _webApi = vasWebApi;
            _productService = productService;
            _ticketingService = ticketingServiceApp;
        }

        /// <summary>
        /// Builds a new User that merges the input with the session user and sends it with
        /// ChangeUserData. First name, last name and phone number fall back to the session values
        /// when the input is null, empty or whitespace; for example, a blank input FirstName keeps
        /// the session's first name. Birth date, social pass, apprentice card, customer number and
        /// Addition are taken from the input as they are, even when null. Addresses, consent flags
        /// and dates, and gender always come from the session. A null user returns false without
        /// any call.
        /// </summary>
        private async Task<bool> ChangeCustomerData(IUser user)
        {
            bool result = false;
            if (user != null)
            {
                IUser currentUserInSession = _ticketingService.Session.User;
                IUser newUser = new User
                {
                    FirstName = string.IsNullOrWhiteSpace(user.FirstName) ? currentUserInSession.FirstName : user.FirstName,
                    LastName = string.IsNullOrWhiteSpace(user.LastName) ? currentUserInSession.LastName : user.LastName,
                    PhoneNumber = string.IsNullOrWhiteSpace(user.PhoneNumber) ? currentUserInSession.PhoneNumber : user.PhoneNumber,
                    BirthDate = user.BirthDate,
                    SocialPassNumber = user.SocialPassNumber,
                    ApprenticeCardNumber = user.ApprenticeCardNumber,
                    CustomerNumber = user.CustomerNumber,
                    Addresses = currentUserInSession.Addresses,
                    DataProtectionRulesAcceptanceDate = currentUserInSession.DataProtectionRulesAcceptanceDate,
                    DataProtectionRulesAccepted = currentUserInSession.DataProtectionRulesAccepted,
                    GeneralTermsAndConditionsAcceptanceDate = currentUserInSession.GeneralTermsAndConditionsAcceptanceDate,
                    GeneralTermsAndConditionsAccepted = currentUserInSession.GeneralTermsAndConditionsAccepted,
                    MarketingByMailAcceptanceDate = currentUserInSession.MarketingByMailAcceptanceDate,
                    MarketingByMailAccepted = currentUserInSession.MarketingByMailAccepted,
                    Gender = currentUserInSession.Gender,
                    Addition = user.Addition
                };
                // ChangeUserData is reached through ITicketingService, so the injected
                // ITicketingServiceApp instance must also implement that interface, or the cast
                // throws InvalidCastException.
                var changeUserDataResult = await ((ITicketingService)_ticketingService).ChangeUserData(newUser);
                // A null response and a response with Success false both leave the result false.
                if (changeUserDataResult?.Success ?? false)
                {
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Compares the input with the session user. When they are equal, it makes no remote call,
        /// shows the no-change dialog and returns true. Otherwise it runs ChangeCustomerData inside
        /// a command, shows a success or error dialog, and returns that command's outcome.
        /// </summary>
        public async Task<bool> SaveProfile(IUser user)
        {
            bool result = false;

            var currentUserInSession = _ticketingService.Session.User;

            if (!currentUserInSession.Equals(user))
            {
                // The lambda assigns the captured result, which is read after Execute, and reports
                // the same value to the command through Successfull.
                var command = new AsyncCommand(async (cmd, param) =>
                {
                    result = await ChangeCustomerData(user);

                    cmd.Successfull = result;
                })
                {
                    Status = GetResString(_config.ProfileUpdateProgressText)
                };
                
                // The progress view model is bound to the command before it runs; this method does
                // not present it itself.
                var progressPresentationModel = _coreApp.GetService<ICommandProgressViewModel>();
                progressPresentationModel.Command = command;

                await command.Execute();

                // Result text and automation id are both chosen from the same captured flag, so
                // the success text always pairs with the success id.
                var resultText = result ? _config.ProfileChangesSavedSuccessFullText : _config.ProfileChangesSavingErrorText;
                var automationId = result ?  UITestAutomation.SAVE_PROFILE_SUCCESSFULL : UITestAutomation.SAVE_PROFILE_ERROR;
                var changesSavedOverlay = _coreApp.GetService<IInfoDialogViewModel>();
                // The same resolved string is passed as both the first and the second argument of
                // Setup.
                changesSavedOverlay.Setup(GetResString(resultText), GetResString(resultText), automationId);
                await _presenter.PresentDialogAsync(changesSavedOverlay);
            }
            else
            {
                // An unchanged profile still counts as a successful save.
                result = true;

                var resultText = _config.NoChangesMadeText;
                var infoViewModel = _coreApp.GetService<IInfoDialogViewModel>();
                infoViewModel.Setup(GetResString(resultText), GetResString(resultText), UITestAutomation.SAVE_PROFILE_NO_CHANGE);
                await _presenter.PresentDialogAsync(infoViewModel);
            }

            return result;
        }

        /// <summary>
        /// Returns without showing anything when the session or its user is null; otherwise it
        /// passes the user and the entry route to the profile view model before presenting it.
        /// </summary>
        public async Task OpenProfile(MyProfileInitializationRoute route = MyProfileInitializationRoute.MyApp)
        {
            var user = _ticketingService.Session?.User;
            if (user != null)
            {
                var myProfileViewModel = _coreApp.GetService<IMyProfileViewModel>();
                myProfileViewModel.Setup(user,route);
                await _presenter.PresentDialogAsync(myProfileViewModel);
            }
        }

        #region Adresses

        /// <summary>
        /// Shared by the create and edit entry points: create passes null and edit passes the
        /// address to change. It returns true as soon as the dialog presentation completes,
        /// whatever the user did in the dialog. It is public but is not part of IUserService.
        /// </summary>
        public async Task<bool> OpenAddressViewModel(IAddress address = null, bool closeOnSave = false)
        {
            var model = _coreApp.GetService<IAddressViewModel>();
            // Both values are set before presentation, so the view model has them when it is
            // shown.
            model.AddressInit = address;
            model.CloseOnSave = closeOnSave;
            await _presenter.PresentDialogAsync(model);

            return true;
        }

        public async Task<bool> CreateNewAddressWithUserInteraction(bool closeOnSave = false)
        {
            return await OpenAddressViewModel(null, closeOnSave);
        }

        public async Task<bool> EditAdressWithUserInteraction(IAddress addressToChange, bool closeOnSave = false)
        {
            return await OpenAddressViewModel(addressToChange, closeOnSave);
        }

        /// <summary>
        /// Looks up a session address with the same Id whose type is Homeaddress. If none is found,
        /// it creates the address. If one is found but is not equal to the input, it edits it. If
        /// they are equal, it returns true with a no-change dialog. For example, input Id 5
        /// matching a home address with Id 5 but different fields takes the edit path, while Id 5
        /// on an address of another type counts as not found and is created. The address must be
        /// non-null, because the predicate reads address.Id.
        /// </summary>
        public async Task<bool> SaveAddress(IAddress address)
        {
            bool result = false;
            var currentAddressForType =
                _ticketingService.Session.User.Addresses.FirstOrDefault(a => address.Id == a.Id && a.AddressType == AddressType.Homeaddress);

            if (currentAddressForType == null)
            {
                var command = new AsyncCommand(async (cmd, param) =>
                {
                    var createAddressResult = await _ticketingService.CreateAddress(address);

                    result = createAddressResult.Success;

                    cmd.Successfull = result;
                })
                {
                    // Address saves reuse the profile update progress text as their status.
                    Status = GetResString(_config.ProfileUpdateProgressText)
                };

                var progressPresentationModel = _coreApp.GetService<ICommandProgressViewModel>();
                progressPresentationModel.Command = command;

                await command.Execute();

                var resultText = result ? _config.AddressChangesSavedSuccessfullText : _config.AddressChangesSavingErrorText;
                var automationId = result ? UITestAutomation.ADDRESS_SAVE_SUCCESSFULL : UITestAutomation.ADDRESS_SAVE_ERROR;
                var changesSavedOverlay = _coreApp.GetService<IInfoDialogViewModel>();
                changesSavedOverlay.Setup(GetResString(resultText), GetResString(resultText), automationId);
                await _presenter.PresentDialogAsync(changesSavedOverlay);
            }
            else if (!currentAddressForType.Equals(address))
            {
                var command = new AsyncCommand(async (cmd, param) =>
                {
                    var editAddressResult = await _ticketingService.EditAddress(address);

                    result = editAddressResult.Success;

                    cmd.Successfull = result;
                })
                {
                    Status = GetResString(_config.ProfileUpdateProgressText)
                };

                var progressPresentationModel = _coreApp.GetService<ICommandProgressViewModel>();
                progressPresentationModel.Command = command;

                await command.Execute();

                var resultText = result ? _config.AddressChangesSavedSuccessfullText : _config.AddressChangesSavingErrorText;
                var automationId = result ? UITestAutomation.ADDRESS_SAVE_SUCCESSFULL : UITestAutomation.ADDRESS_SAVE_ERROR;
                var changesSavedOverlay = _coreApp.GetService<IInfoDialogViewModel>();
                changesSavedOverlay.Setup(GetResString(resultText), GetResString(resultText), automationId);
                await _presenter.PresentDialogAsync(changesSavedOverlay);
            }
            else
            {
                result = true;

                var resultText = _config.NoChangesMadeText;
                var infoViewModel = _coreApp.GetService<IInfoDialogViewModel>();
                infoViewModel.Setup(GetResString(resultText), GetResString(resultText), UITestAutomation.ADDRESS_SAVE_NO_CHANGE);
                await _presenter.PresentDialogAsync(infoViewModel);
            }

            return result;
        }

        #endregion

        #region Delete Account

        /// <summary>
        /// Optionally checks for active tickets, then asks for confirmation and deletes the
        /// customer only when the user accepts. Success or failure is reported through
        /// UserDeletionComplete; cancelling shows nothing further.
        /// </summary>
        public async Task DeleteAccount(bool checkForActiveTickets = false)
        {
            bool isAccountDeletionSuccessfull = false;
            var hasActiveTickets = false;

            // When requested, this queries orders with active tickets behind a spinner. A
            // successful, non-empty answer switches the warning to the ticket variant. A failed
            // query logs the error, shows the error dialog and ends the method before any
            // confirmation. A successful query with null or empty content falls through to the
            // standard warning.
            if (checkForActiveTickets)
            {
                // Declared outside the lambda, so the response can be inspected after Execute
                // returns.
                WebApiResponse<System.Collections.Generic.IEnumerable<Module.VasWebApi.Models.ProductSearch.Order>, VasWebApiError>
                    ordersWithActiveTicketsResult = null;

                var command = new AsyncCommand(async (cmd, cmdParam) =>
                {
                    var requestParams = new Module.VasWebApi.Models.Shop.OrderWithActiveTicketsRequest()
                    {
                        MultitripTicketsExternalProductIdents = _productService.GetBundleTicketGattungIds()
                    };
                    // ConfigureAwait(true) resumes on the captured context before the captured
                    // variable is assigned.
                    ordersWithActiveTicketsResult = await _webApi.OrdersWithActiveTickets(requestParams).ConfigureAwait(true);

                    cmd.Successfull = ordersWithActiveTicketsResult.Success;
                });

                command.AddSpinner(_coreApp);
                await command.Execute();

                if (ordersWithActiveTicketsResult.Success &&
                    ordersWithActiveTicketsResult.Content != null &&
                    ordersWithActiveTicketsResult.Content.Any())
                {
                    hasActiveTickets = true;
                }
                else if (!ordersWithActiveTicketsResult.Success)
                {
                    _coreApp.AppLog.Error("Error while getting active tickets at account deletion errorMessage:" + ordersWithActiveTicketsResult.Error?.Message);
                    await UserDeletionComplete(false);
                    return;
                }
            }

            // Chooses the ticket-specific deletion warning only when active tickets were found.
            var resourceInfoString = hasActiveTickets ? TicketingModule.Text.DELETE_ACCOUNT_INFORMATION_TICKETS : TicketingModule.Text.DELETE_ACCOUNT_INFORMATION;
            var buttonPressed = await _presenter.ShowMessageAsync(
                message: GetResString(resourceInfoString),
                header: GetResString(TicketingModule.Text.WARNING),
                testAutomationId: UITestAutomation.Account.DELETE_ACCOUNT_INFORMATION,
                buttonNames: new[]
                {
                        GetResString(TicketingModule.Text.ACCEPT),
                        GetResString(TicketingModule.Text.CANCEL)
                });

            // 0 is the position of ACCEPT in buttonNames; any other value, including CANCEL at 1,
            // ends the method with no further dialog.
            if (buttonPressed == 0)
            {
                var command = new AsyncCommand(async (cmd, cmdParam) =>
                {
                    // Without an email in the session credentials, DeleteCustomer is not called
                    // and the deletion counts as failed, so the error dialog is shown.
                    if (!string.IsNullOrWhiteSpace(_ticketingService?.Session?.Credentials?.Email))
                    {
                        var deleteCustomerResult = await _ticketingService.DeleteCustomer(_ticketingService.Session.Credentials.Email);
                        isAccountDeletionSuccessfull = deleteCustomerResult.Success;
                    }

                    cmd.Successfull = isAccountDeletionSuccessfull;
                });

                command.AddSpinner(_coreApp);
                await command.Execute();

                if (isAccountDeletionSuccessfull)
                {
                    // After a successful deletion, every open dialog is dismissed before the
                    // result dialog is presented.
                    await _presenter.DismissAllDialogsAsync();
                }

                await UserDeletionComplete(isAccountDeletionSuccessfull);
            }
        }

        /// <summary>
        /// Shows either the deletion success text or the generic unknown-error text, each with its
        /// matching automation id, using one string for both Setup arguments.
        /// </summary>
        private async Task UserDeletionComplete(bool showSuccess)
        {
            var resString = showSuccess ? GetResString(TicketingModule.Text.DELETE_ACCOUNT_SUCCESSFULL) : GetResString(TicketingModule.Text.ALERT_UNKNOWN_ERROR);
            var automationId = showSuccess ? UITestAutomation.Account.DELETE_ACCOUNT_SUCCESSFULL : UITestAutomation.Account.DELETE_ACCOUNT_ERROR;
            var logOverlay = _coreApp.GetService<IInfoDialogViewModel>();
            logOverlay.Setup(
                resString,
                resString,
                automationId
            );

            await _presenter.PresentDialogAsync(logOverlay);
        }

        #endregion

        /// <summary>
        /// Resolves a text resource to its string through the resources cache service.
        /// </summary>
        private string GetResString(ITextResource resEnum) => _resourcesCacheService.GetResString(resEnum);
    }

    /// <summary>
    /// Text resources for UserService. Each property defaults to an entry of TicketingModule.Text
    /// and can be replaced through its setter.
    /// </summary>
    public class UserServiceConfig
    {
        public ITextResource ProfileUpdateProgressText { get; set; } = TicketingModule.Text.PROFILE_UPDATE_IN_PROGRESS;
        public ITextResource ProfileChangesSavedSuccessFullText { get; set; } = TicketingModule.Text.PROFILE_SAVING_SUCCESSFULLY;
        public ITextResource ProfileChangesSavingErrorText { get; set; } = TicketingModule.Text.PROFILE_SAVING_ERROR;
        public ITextResource AddressChangesSavedSuccessfullText { get; set; } = TicketingModule.Text.ADDRESS_SAVING_SUCCESSFULLY;
        public ITextResource AddressChangesSavingErrorText { get; set; } = TicketingModule.Text.ADDRESS_SAVING_ERROR;
        public ITextResource NoChangesMadeText { get; set; } = TicketingModule.Text.NO_CHANGES_MADE;
    }
}
