using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingServiceContracts;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts.UserInterface.Style;
using Ralranor.App.Core.Menus;
using Ralranor.App.Module.Ticketing.Contracts.User;
using Ralranor.App.Module.Ticketing.TicketingService.Models.Account;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.UITest.Shared;
using AsyncCommand = Ralranor.App.Core.Architecture.Commands.AsyncCommand;
using Text = Ralranor.App.Module.Ticketing.Text;

namespace Ralranor.App.Common.ZCheckOutStuff.InCommonLassen.ViewModel
{
    /// <summary>
    /// Last step of the guest checkout: shows the order and the buyer's data. Buying signs the
    /// buyer up under the checkout e-mail with a generated password, logs in and finishes the pay
    /// method of the guest payment provider (without a checkout e-mail the check-out type signs up
    /// after the review); the caller reads IsReviewSuccessful after the dialog is dismissed
    /// (Aborted when it was closed).
    /// </summary>
    public class CheckOutReviewViewModel : MenuViewModel, ICheckOutReviewViewModel
    {
        private const string PasswordCharacters = "abcdefghijkmnopqrstuvwxyzABCDEFGHJKLMNPQRSTUVWXYZ23456789";
        private const int PasswordLength = 16;

        private readonly ITicketingServiceApp _ticketingService;
        private CheckOutReviewViewModelConfig _config;
        private CheckOutResultModel _checkOutInfo;

        public CheckOutReviewViewModel(ICoreApp coreApp, ITicketingServiceApp ticketingService)
            : base(coreApp)
        {
            _ticketingService = ticketingService;
        }

        public CheckOutResultCode IsReviewSuccessful { get; private set; } = CheckOutResultCode.Aborted;

        public CheckOutType CheckOutType { get; set; }

        public Core.Contracts.ICommand CloseCommand { get; private set; }

        public Core.Contracts.ICommand BuyCommand { get; private set; }

        public IImage CloseImage => _config?.CloseImage;

        public string BuyButtonText => _config?.BuyButtonText;

        public string BelowBuyButtonLabelText => _config?.BuyButtonLabelText;

        public ButtonColorsModel BuyButtonColors => ButtonColorsModel.BUY_ACTION;

        public bool IsBuyingEnabled { get => Get<bool>(); set => Set(value); }

        /// <summary>
        /// A random password of letters and digits (without the look-alikes l, I, O, 0 and 1),
        /// always holding a lower case letter, an upper case letter and a digit.
        /// </summary>
        public Task<string> CreatePassword()
        {
            string password;
            do
            {
                password = new string(Enumerable.Range(0, PasswordLength)
                    .Select(_ => PasswordCharacters[RandomNumberGenerator.GetInt32(PasswordCharacters.Length)])
                    .ToArray());
            } while (!password.Any(char.IsLower) || !password.Any(char.IsUpper) || !password.Any(char.IsDigit));

            return Task.FromResult(password);
        }

        public void Setup(CheckOutReviewViewModelConfig config,
            List<MenuItem> items,
            CheckOutResultModel checkOutInfo,
            CheckOutType checkOutType = CheckOutType.Default)
        {
            _config = config;
            _checkOutInfo = checkOutInfo;
            CheckOutType = checkOutType;
            IsReviewSuccessful = CheckOutResultCode.Aborted;
            IsBuyingEnabled = true;

            SetItems(items);
            Header = config.HeaderText;
            DetailText = config.Detailtext;
            BackImage = config.CloseImage;

            CloseCommand = BackCommand = new AsyncCommand(async () =>
            {
                IsReviewSuccessful = CheckOutResultCode.Aborted;
                await Presenter.DismissDialogAsync(this);
            });
            BuyCommand = new AsyncCommand(this, Buy);
        }

        /// <summary>
        /// Without both acceptances or with a required field empty, a hint is shown and the dialog
        /// stays open. An e-mail that already has an account gives AccountAlreadyExisted and runs
        /// the config's AccountExistsCommand with the checkout model.
        /// </summary>
        private async Task Buy()
        {
            // The fields are checked from the first tap on, as the login and registration screens do.
            EnableOrDisableValidityCheck(true);
            // The review's switches are its acceptances (Norravia's also copies its switch into the model).
            var termsAccepted = MenuItems.OfType<SwitchItem>().All(item => item.State);
            if (!termsAccepted || !CheckAllRequiredTextFields())
            {
                await Presenter.ShowMessageAsync(GetResString(termsAccepted ? Text.FILL_ALL_MANDATORY_INFOS : Text.TICKET_PURCHASE_TERMS_DENIED_ERROR), "",
                    UITestAutomation.Id.NotSet, GetResString(Text.OK));
                return;
            }

            // A check-out without an e-mail (the pseudonymous one, which signs up after the review)
            // has nothing to sign up under here.
            if (string.IsNullOrWhiteSpace(_checkOutInfo.Email))
            {
                IsReviewSuccessful = CheckOutResultCode.SignUpRequired;
                await Presenter.DismissDialogAsync(this);
                return;
            }

            IsBuyingEnabled = false;
            var password = await CreatePassword();
            var signUpResult = await _ticketingService.SignUp(new SignupInformation
            {
                Email = _checkOutInfo.Email,
                Password = password,
                FirstName = _checkOutInfo.FirstName,
                LastName = _checkOutInfo.LastName,
                BirthDate = _checkOutInfo.Birthdate,
                Gender = _checkOutInfo.UserGender,
                GeneralTermsAndConditionsAccepted = true,
                DataProtectionRulesAccepted = true
            });

            if (signUpResult.Success)
            {
                var loginResult = await _ticketingService.Login(new Credentials { Email = _checkOutInfo.Email, Password = password });
                IsReviewSuccessful = loginResult.Success ? CheckOutResultCode.LoginSuccessfull : CheckOutResultCode.LoginFailed;
                if (loginResult.Success && _checkOutInfo.GuestCheckoutPaymentProvider != null && _checkOutInfo.GuestCheckoutRegisterData != null)
                {
                    await _checkOutInfo.GuestCheckoutPaymentProvider.GuestCheckoutFinish(_checkOutInfo.GuestCheckoutRegisterData);
                }
            }
            else if (signUpResult.SpecificError == SignUpError.UserAlreadyCreated)
            {
                IsReviewSuccessful = CheckOutResultCode.AccountAlreadyExisted;
                if (_config.AccountExistsCommand != null)
                {
                    await _config.AccountExistsCommand.Execute(_checkOutInfo);
                }
            }
            else
            {
                IsReviewSuccessful = CheckOutResultCode.SignupFailed;
            }

            IsBuyingEnabled = true;
            await Presenter.DismissDialogAsync(this);
        }
    }
}
