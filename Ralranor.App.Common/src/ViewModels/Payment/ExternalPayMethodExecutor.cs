/*
 * Registers a pay method without a form, using stored user data, inside a progress command.
 * RegisterPayMethod wraps BeginPaymentMethodRegistration in an AsyncCommand, hands it to the
 * progress view with external redirect set, runs it and dismisses the top dialog on success.
 * BeginPaymentMethodRegistration checks connectivity, builds type-specific parameters (credit
 * card, Amazon Pay, else SEPA), creates the pay method, makes it the favorite and reloads the
 * pay-method list. On failure it shows an info dialog.
 */
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Payment;
using Ralranor.App.Common.Settings;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.InputValidation;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Storage.DataSources;
using Ralranor.App.Module.Payment.LogPay;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.Ticketing.Contracts.Payment;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.TicketingApp.Contracts.User;
using Ralranor.App.UITest.Shared;
using Ralranor.Api.Core.BaseTypes;
using Ralranor.Api.Core.Contracts;
using System.Threading.Tasks;

namespace Ralranor.App.Common.ViewModels.Payment
{
    public class ExternalPayMethodExecutor
    {
        private readonly ICoreApp _coreApp;
        private readonly IPresenter _presenter;
        private readonly IResourcesCacheService _resourcesCacheService;
        private readonly ITicketingServiceApp _ticketingService;
        private readonly IPaymentHelper _paymentHelper;
        private readonly IKeyValueDatabase _keyValueDatabase;
        private readonly PayMethodType _payMethodType;
        private IConnectivityChecker _connectivityChecker;
        /// <summary>
        /// May be null; in that case the pay-method list is not reloaded after registration.
        /// </summary>
        private IPayMethodsViewModel _payMethodsVm;

        /// <summary>
        /// Services are resolved once here and reused by every registration run of this instance.
        /// </summary>
        public ExternalPayMethodExecutor(ICoreApp coreApp, IPayMethodsViewModel payMethodsVm, PayMethodType payMethodType)
        {
            _coreApp = coreApp;
            _presenter = coreApp.GetService<IPresenter>();
            _resourcesCacheService = coreApp.GetService<IResourcesCacheService>();
            _ticketingService = coreApp.GetService<ITicketingServiceApp>();
            _paymentHelper = coreApp.GetService<IPaymentHelper>();
            _connectivityChecker = coreApp.GetService<IConnectivityChecker>();
            _keyValueDatabase = coreApp.GetService<IKeyValueDatabase>();

            _payMethodsVm = payMethodsVm;
            _payMethodType = payMethodType;
        }

        public async Task RegisterPayMethod()
        {
            var payMethodName = _coreApp.GetService<IPaymentHelper>().ConvertPayMethodTypeToText(_payMethodType);
            // Captured by the command lambda and read only after Execute has been awaited.
            var result = false;

            var registerCommand = new AsyncCommand(async (cmd, cmdParam) =>
            {
                result = await BeginPaymentMethodRegistration();

                cmd.Successfull = result;
            })
            {
                // The pay-method display name fills the placeholder of the in-progress resource
                // string.
                Status = string.Format(GetResString(Text.REGISTER_PAY_METHOD_IN_PROGRESS), payMethodName)
            };

            var cpvm = _coreApp.GetService<ICommandProgressViewModel>();

            cpvm.Command = registerCommand;
            // RedirectExternal is set on the progress view before the command is executed.
            cpvm.RedirectExternal = true;

            await registerCommand.Execute();

            if (result)
            {
                // Dismisses whichever view model is on top once the command completes.
                await _presenter.DismissDialogAsync(_presenter.TopViewModel);
            }
        }

        private string GetResString(ITextResource resEnum)
        {
            return _resourcesCacheService.GetResString(resEnum);
        }

        private async Task<bool> BeginPaymentMethodRegistration()
        {
            var isRegistrationSuccessful = false;
            var requestError = default(string);

            var connError = await _connectivityChecker.CheckConnectionAsync();

            if (connError == ConnectivityError.Success)
            {
                // The stored user comes first; the session user is used when storage yields null.
                var user = await _coreApp.GetService<IUserStorage>()?.GetUserAsync() ?? _ticketingService?.Session?.User;

                var parameters = default(IPayMethodCreationParameters);

                // Credit card and Amazon Pay send a fixed "de" country code and no birth date or
                // gender.
                if (_payMethodType == PayMethodType.Creditcard)
                {
                    var p = new CreditCardCreationParameters(_payMethodType, PayMethodMode.Creation)
                    {
                        EMail = _ticketingService.Session.Credentials.Email,
                        FirstName = user.FirstName,
                        LastName = user.LastName,
                        CountryCode = "de"
                    };

                    parameters = p;
                }
                else if (_payMethodType == PayMethodType.Amazonpay)
                {
                    var sValue = _coreApp.GetService<IConfiguration>().GetValue<string>(CommonConfigValues.UniqueAppIdDbKey);
                    var saveValue = _keyValueDatabase.GetValue<SettingDbEntry>(sValue)?.Value;

                    var p = new AmazonPayCreationParameters(_payMethodType, PayMethodMode.Creation)
                    {
                        EMail = _ticketingService.Session.Credentials.Email,
                        FirstName = user.FirstName,
                        LastName = user.LastName,
                        CountryCode = "de",
                        DeviceId = saveValue
                    };

                    parameters = p;
                }
                else
                {
                    // SEPA needs a birth date: a missing one or one before 1 Jan 1970 becomes 1
                    // Jan 1970, so 1960-05-01 becomes 1970-01-01 while 1985-03-02 stays.
                    var timeDefaultValue = new System.DateTime(1970, 1, 1);
                    var birthdate = user.BirthDate ?? timeDefaultValue;

                    if (birthdate < timeDefaultValue)
                    {
                        birthdate = timeDefaultValue;
                    }

                    var sValue = _coreApp.GetService<IConfiguration>().GetValue<string>(CommonConfigValues.UniqueAppIdDbKey);
                    var saveValue = _keyValueDatabase.GetValue<SettingDbEntry>(sValue)?.Value;

                    var p = new SepaCreationParameters(_payMethodType, PayMethodMode.Creation)
                    {
                        EMail = _ticketingService.Session.Credentials.Email,
                        FirstName = user.FirstName,
                        LastName = user.LastName,
                        BirthDate = birthdate,
                        Gender = user.Gender ?? Gender.Male,
                        DeviceId = saveValue
                    };

                    parameters = p;
                }

                var createPayMethodResult = await _ticketingService.CreatePayMethod(parameters);

                isRegistrationSuccessful = createPayMethodResult.Success;
                // The server's error message is kept for the failure dialog; it can be null when
                // no SpecificError is returned.
                requestError = createPayMethodResult.SpecificError?.Message;

                // A success without content still returns true but sets no favorite and skips the
                // list reload.
                if (createPayMethodResult.Success && createPayMethodResult.Content != null)
                {
                    await _paymentHelper.SetFavoritePayMethodAsync(createPayMethodResult.Content);

                    if (_payMethodsVm != null)
                    {
                        await _payMethodsVm.LoadPayMethods();
                    }
                }
            }
            else
            {
                requestError = GetResString(Text.NO_INTERNET_CONNECTION_ERROR);
            }

            if (!isRegistrationSuccessful)
            {
                // The credit-card error title and test id are used for every pay method type; the
                // message is the server error or the no-internet text.
                var requestErrorMessage = GetResString(Text.REGISTER_CREDIT_CARD_ERROR);

                var infoDialogVm = _coreApp.GetService<IInfoDialogViewModel>();
                infoDialogVm.Setup(requestErrorMessage, requestError, UITestAutomation.REGISTER_CREDIT_CARD_ERROR);

                await _presenter.PresentDialogAsync(infoDialogVm);
            }

            return isRegistrationSuccessful;
        }
    }
}
