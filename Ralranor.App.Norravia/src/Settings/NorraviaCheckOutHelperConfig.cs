/*
 * Sets up the app's checkout choices and the dialogs that show them. The constructor builds an
 * account checkout as the default option and a list of payment options. PayPal is always in that
 * list; Google Pay is added on Android and Apple Pay on iOS when their feature flags are set. Both
 * are stored once in get-only properties, so resource text, platform and flags are read at that
 * moment. Opening the overview or review dialog resolves its view model from the service
 * container, feeds it a config and a list of menu items, and presents it. The review items write
 * user input straight back into the given CheckOutResultModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralranor.App.Norravia.Theme;
using Ralranor.App.Norravia.ViewModels;
using Ralranor.App.Common;
using Ralranor.App.Common.Commands;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.Theme;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.ViewModels.Settings;
using Ralranor.App.Common.ZCheckOutStuff.InCommonLassen.MenuItems;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.InputValidation;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Common.MenuItems.Interfaces;
using Ralranor.App.Common.MenuItems;
using Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingService;
using Ralranor.App.Common.ZCheckOutStuff.AuslagernTicketingService.TicketingServiceContracts;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Module.Payment;
using Ralranor.App.Module.Payment.BaseImplementations.ApplePay;
using Ralranor.App.Module.Payment.BaseImplementations.GooglePay;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.VasWebApi.Contracts;

namespace Ralranor.App.Norravia.Settings
{
    /// <summary>
    /// Supplies the overrides CheckOutHelperConfig asks for: the option list, the default option, a
    /// login check and the two dialog openers.
    /// </summary>
    public sealed class NorraviaCheckOutHelperConfig : CheckOutHelperConfig
    {
        private readonly ICoreApp _coreApp;
        private readonly IPresenter _presenter;
        private readonly IResourcesCacheService _resourcesCacheService;
        private readonly IFeatureFlags _featureFlags;
        private readonly ICheckOutPaymentHelper _checkOutPaymentHelper;
        private readonly IGuestCheckoutPaymentProvider _payPal;
        /// <summary>
        /// Null when the constructor's optional Google Pay provider is omitted; it is only used by
        /// the option built on Android with HasGooglePay.
        /// </summary>
        private readonly IGuestCheckoutPaymentProvider _googlePay;
        /// <summary>
        /// Null when the optional Apple Pay provider is omitted; it is only used by the option
        /// built on iOS with both Apple Pay flags set.
        /// </summary>
        private readonly IGuestCheckoutPaymentProvider _applePay;
        private readonly IPlatformService _platformService;
        private readonly IVasWebApi _webApi;
                
        public NorraviaCheckOutHelperConfig(ICoreApp coreApp,
                                       IPresenter presenter,
                                       IResourcesCacheService resourcesCacheService,
                                       IVasWebApi webApi,
                                       IPlatformService platformService,
                                       IFeatureFlags featureFlags,
                                       ICheckOutPaymentHelper checkOutPaymentHelper,
                                       IBraintreePaymentProvider payPal,
                                       IGooglePayPaymentProvider googlePay = null,
                                       IApplePayPaymentProviderApp applePay = null)
        {
            _coreApp = coreApp;
            _presenter = presenter;
            _resourcesCacheService = resourcesCacheService;
            _webApi = webApi;
            _platformService = platformService;
            _featureFlags = featureFlags;
            _checkOutPaymentHelper = checkOutPaymentHelper;
            _payPal = payPal;
            _googlePay = googlePay;
            _applePay = applePay;
            // These two calls must come after all field assignments, because the builders read the
            // resource cache, platform service and feature flags. The stored lambdas also keep
            // using the injected helpers later.
            DefaultCheckOut = GetDefaultCheckOutModel();
            AvailableCheckOutTypes = GetAvailableCheckOutTypes();
        }

        public override List<SingleCheckOutTypeModel> AvailableCheckOutTypes { get; }

        public override SingleCheckOutTypeModel DefaultCheckOut { get; }

        public override Task<bool> LoginCheck()
        {
            // The null-conditional chain makes a missing API, session or credentials count as
            // blank, so the result is false. It is true only when both email and password have
            // non-whitespace text. The value is computed synchronously and wrapped in a completed
            // task.
            return Task.FromResult(!string.IsNullOrWhiteSpace(_webApi?.Session?.Credentials?.Email) &&
                   !string.IsNullOrWhiteSpace(_webApi?.Session?.Credentials?.Password));
        }

        public override async Task<ICheckOutOverviewViewModel> OpenCheckOutOverviewViewModel(CheckOutResultModel model)
        {
            // Setup must run before presenting so the dialog shows the option items. The same
            // instance is returned so the caller can read its state after PresentDialogAsync
            // completes.
            var overViewVm = _coreApp.GetService<ICheckOutOverviewViewModel>();
            overViewVm.Setup(GetOverviewVmConfig(), GetCheckOutOverviewViewModelDataSource());
            await _presenter.PresentDialogAsync(overViewVm);
            return overViewVm;
        }

        public override async Task<ICheckOutReviewViewModel> OpenCheckOutReviewViewModel(CheckOutResultModel model, CheckOutType type)
        {
            var reviewVm = _coreApp.GetService<ICheckOutReviewViewModel>();
            // The data source is built from this model, and its input callbacks and switch handler
            // assign into the same model instance. That instance is also handed to Setup along
            // with the chosen checkout type.
            reviewVm.Setup(GetReviewVmConfig(model),
                  GetCheckOutReviewViewModelDataSource(model),
                  model,
                  type);

            await _presenter.PresentDialogAsync(reviewVm);
            return reviewVm;
        }

        #region Helper

        private string GetResString(ITextResource resEnum) => _resourcesCacheService.GetResString(resEnum);

        /// <summary>
        /// PayPal always comes first, and at most one wallet option follows. For example, Android
        /// with HasGooglePay gives [PayPal, GooglePay]. iOS needs both HasApplePay and
        /// HasApplePayGuestCheckout to give [PayPal, ApplePay]. Any other case gives PayPal alone.
        /// </summary>
        private List<SingleCheckOutTypeModel> GetAvailableCheckOutTypes()
        {
            // Looked up once so the button label and the payment call get the same PayPal name.
            var payPalText = GetResString(Text.PAYPAL);
            var checkOutTypes = new List<SingleCheckOutTypeModel>
            {
                // PayPal
                new SingleCheckOutTypeModel(string.Format(GetResString(Text.PAY_WITH), payPalText), CheckOutType.PayPal, true, true, cr => _checkOutPaymentHelper.GetPayMethodTask(_coreApp, cr, payPalText, _payPal))
            };
            // Google Pay
            if (_platformService.GetPlatform() == Platform.Android &&
               _featureFlags.HasGooglePay)
            {
                // Unlike the PayPal and Apple Pay entries, this lambda fetches the Google Pay name
                // again from the resource cache each time it runs.
                checkOutTypes.Add(new SingleCheckOutTypeModel(string.Format(GetResString(Text.PAY_WITH), GetResString(Text.GOOGLEPAY)),
                                                                            CheckOutType.GooglePay,
                                                                            true,
                                                                            true,
                                                                            cr => _checkOutPaymentHelper.GetPayMethodTask(_coreApp, cr, GetResString(Text.GOOGLEPAY), _googlePay)));
            }
            else if (_platformService.GetPlatform() == Platform.iOS &&
                     _featureFlags.HasApplePay &&
                     _featureFlags.HasApplePayGuestCheckout)
            {
                // Captured here so the Apple Pay lambda reuses the same name later rather than
                // looking it up again.
                var applePayText = GetResString(Text.APPLEPAY);
                checkOutTypes.Add(new SingleCheckOutTypeModel(string.Format(GetResString(Text.PAY_WITH), applePayText),
                                                                            CheckOutType.ApplePay,
                                                                            true,
                                                                            true,
                                                                            cr => _checkOutPaymentHelper.GetPayMethodTask(_coreApp, cr, applePayText, _applePay)));
            }
            return checkOutTypes;
        }

        /// <summary>
        /// Items appear in a fixed order: the default account option, a centered "or" header, then
        /// each payment option.
        /// </summary>
        private List<MenuItem> GetCheckOutOverviewViewModelDataSource()
        {
            var dataSource = new List<MenuItem>();
            if (DefaultCheckOut != null)
            {
                dataSource.Add(GetMenuItemForDataModel(DefaultCheckOut));
                dataSource.Add(new StyledHeaderMenuItem()
                {
                    Title = GetResString(Text.OR),
                    Alignment = TextAlignment.Center
                });
            }
            if (AvailableCheckOutTypes != null)
            {
                // Options where neither login nor purchase is available are skipped. The rest keep
                // the order of AvailableCheckOutTypes.
                AvailableCheckOutTypes.Where(type => type.IsLoginAvailable || type.IsPurchaseAvailable).ToList().ForEach(type => dataSource.Add(GetMenuItemForDataModel(type)));
                // GetMenuItemForDataModel returns null for checkout types it has no case for.
                // Removing nulls here keeps only items that can be shown, and the scan covers the
                // default item too.
                dataSource.RemoveAll(type => type == null);
            }
            return dataSource;
        }

        private List<MenuItem> GetCheckOutReviewViewModelDataSource(CheckOutResultModel model)
        {
            var inputDataValidation = _coreApp.GetService<InputDataValidation>();
            var headerNameInfoMenuItem = new StyledTextMenuItem(new TextItemColorsModel()
            {
                TextColor = CommonColor.CheckOutReviewNameInfo
            })
            {
                // Text size is 18 on Android and 16 elsewhere; the section headers below use 18
                // and 17.
                Text = GetResString(Text.NAME_MUST_MATCH_POTO_IDENTIFICATION),
                TextSize = (_platformService.GetPlatform() == Platform.Android ?  18 : 16)
            };
            var menuItemCreator = _coreApp.GetService<IMenuItemCreator>();
            // First name
            var nameItem = menuItemCreator.FirstNameTextInputItem(model.FirstName, newName => model.FirstName = newName);
            // Last name
            var lastNameItem = menuItemCreator.LastNameTextInputItem(model.LastName, newName => model.LastName = newName);
            // E-mail
            var eMailItem = menuItemCreator.EMailAddressTextInputItem(model.Email, newText => model.Email = newText);
            // The email is shown but cannot be edited; it still seeds the login dialog opened by
            // AccountExistsCommand.
            eMailItem.IsEnabled = false;
            var dataProtectionAndTermsSwitch = new StyledSwitchMenuItem()
            {
                TestAutomationId = "DataProtectionTermsSwitchTestAutomationId",
                Title = GetResString(Text.ACCEPT_DATA_PROTECTION_AND_TERMS),
                SubTitle = GetResString(Text.OPEN_WITH_CLICK)
            };
            // Tapping the row opens the terms through ITermsHelper, separately from toggling the
            // switch state.
            dataProtectionAndTermsSwitch.TouchCommand = new AsyncCommand(dataProtectionAndTermsSwitch, async () => await _coreApp.GetService<ITermsHelper>().OpenAboutCommand());
            dataProtectionAndTermsSwitch.PropertyChanged += (s, e) =>
            {
                // Only changes to State are handled. One switch sets both acceptance flags on the
                // model to the same value, so they cannot differ.
                if (Equals(e.PropertyName, nameof(dataProtectionAndTermsSwitch.State)))
                {
                    model.DataProtectionRulesAcceptance = dataProtectionAndTermsSwitch.State;
                    model.GeneralTermsAndConditionsAcceptance = dataProtectionAndTermsSwitch.State;
                }
            };
            // Personal details come first: header, name-match hint, first name, last name, email.
            // The legal header, the legal text naming the pay method and the acceptance switch
            // follow.
            var customDataSource = new List<MenuItem>()
            {
                new StyledHeaderMenuItem()
                {
                    Title = GetResString(Text.PERSONAL_DETAILS),
                    TextSize = (_platformService.GetPlatform() == Platform.Android ?  18 : 17),
                    IsBold = true
                },
                headerNameInfoMenuItem,
                nameItem,
                lastNameItem,
                eMailItem,
                new StyledHeaderMenuItem()
                {
                    Title = GetResString(Text.LEGAL),
                    TextSize = (_platformService.GetPlatform() == Platform.Android ?  18 : 17),
                    IsBold = true
                },
                new StyledTextMenuItem()
                {
                    Text = string.Format(GetResString(Text.GUEST_CHECKOUT_LEGAL_INFO), model.PayMethodName),
                    TextSize = (_platformService.GetPlatform() == Platform.Android ?  18 : 16)
                },
                dataProtectionAndTermsSwitch
            };
            // The model's product items are put ahead of everything else. InsertRange throws
            // ArgumentNullException if Products is null.
            customDataSource.InsertRange(0, model.Products);
            return customDataSource;
        }

        private SingleCheckOutTypeModel GetDefaultCheckOutModel()
        {
            // The delegate runs when the user picks the account option. It logs in if needed and
            // returns an error plus the same model with its Code set.
            return new SingleCheckOutTypeModel(GetResString(NorraviaText.CONTINUE_WITH_NORRAVIA_ACCOUNT), CheckOutType.Default, true, true, async checkOutResultModel =>
            {
                var loginCheckResult = await _coreApp.GetService<ILoginHelper>().EnsureLogin();
                // This error stays LoginCheckFailed in every branch except the success branch,
                // which clears it to None.
                GuestCheckOutError checkError = GuestCheckOutError.LoginCheckFailed;
                // Every result with loggedIn false lands here, so the model gets LoginFailed.
                if (!loginCheckResult.loggedIn)
                {
                    checkOutResultModel.Code = CheckOutResultCode.LoginFailed;

                }
                else if (loginCheckResult.loggedIn && !loginCheckResult.verified)
                {
                    // A logged-in but unverified user gets SignUpRequired.
                    checkOutResultModel.Code = CheckOutResultCode.SignUpRequired;
                }
                else if (!loginCheckResult.loggedIn && loginCheckResult.verified)
                {
                    checkOutResultModel.Code = CheckOutResultCode.VerificationRequired;
                }
                else
                {
                    // Reached when the user is both logged in and verified: no error, and the code
                    // is Ok.
                    checkError = GuestCheckOutError.None;
                    checkOutResultModel.Code = CheckOutResultCode.Ok;
                }

                return (checkError, checkOutResultModel);
            });
        }

        /// <summary>
        /// Picks colours and thumbnail by checkout type. PayPal has its own enabled and disabled
        /// button colours. AmazonPay, ApplePay and GooglePay share the external-pay colours and
        /// differ only in icon. The default option uses the constructor without colours and has no
        /// thumbnail.
        /// </summary>
        private SingleCheckOutTypeMenuItem GetMenuItemForDataModel(SingleCheckOutTypeModel model)
        {
            switch (model.Type)
            {

                case CheckOutType.Default:
                    return new SingleCheckOutTypeMenuItem(_coreApp, model)
                    {
                        Thumbnail = null
                    };
                case CheckOutType.PayPal:
                    return new SingleCheckOutTypeMenuItem(_coreApp,
                                                          model,
                                                          new ButtonColorsModel(new ButtonColors(NorraviaColor.PayPalButtonBackground, NorraviaColor.PayPalButtonTitle, NorraviaColor.PayPalButtonBackground),
                                                                                new ButtonColors(NorraviaColor.PayPalButtonBackgroundDisabled, NorraviaColor.PayPalButtonTitleDisabled, NorraviaColor.PayPalButtonBackgroundDisabled)))
                    {
                        Thumbnail = NorraviaImageRessource.ICON_CHECKOUT_PAYPAL
                    };

                case CheckOutType.AmazonPay:
                    return new SingleCheckOutTypeMenuItem(_coreApp,
                                                          model,
                                                          new ButtonColorsModel(new ButtonColors(NorraviaColor.ExternalPayButtonBackground, NorraviaColor.ExternalPayButtonTitle, NorraviaColor.ExternalPayButtonBackground),
                                                                                new ButtonColors(NorraviaColor.ExternalPayButtonBackgroundDisabled, NorraviaColor.ExternalPayButtonTitleDisabled, NorraviaColor.ExternalPayButtonBackgroundDisabled)))
                    {
                        Thumbnail = NorraviaImageRessource.ICON_CHECKOUT_AMAZON_PAY
                    };

                case CheckOutType.ApplePay:
                    return new SingleCheckOutTypeMenuItem(_coreApp,
                                                          model,
                                                          new ButtonColorsModel(new ButtonColors(NorraviaColor.ExternalPayButtonBackground, NorraviaColor.ExternalPayButtonTitle, NorraviaColor.ExternalPayButtonBackground),
                                                                                new ButtonColors(NorraviaColor.ExternalPayButtonBackgroundDisabled, NorraviaColor.ExternalPayButtonTitleDisabled, NorraviaColor.ExternalPayButtonBackgroundDisabled)))
                    {
                        Thumbnail = CommonImageRessource.ICON_PAYMENTS_APPLEPAY
                    };
                case CheckOutType.GooglePay:
                    return new SingleCheckOutTypeMenuItem(_coreApp,
                                                          model,
                                                          new ButtonColorsModel(new ButtonColors(NorraviaColor.ExternalPayButtonBackground, NorraviaColor.ExternalPayButtonTitle, NorraviaColor.ExternalPayButtonBackground),
                                                                                new ButtonColors(NorraviaColor.ExternalPayButtonBackgroundDisabled, NorraviaColor.ExternalPayButtonTitleDisabled, NorraviaColor.ExternalPayButtonBackgroundDisabled)))
                    {
                        Thumbnail = CommonImageRessource.ICON_PAYMENTS_GOOGLE_PAY
                    };
            }

            // Types with no case above end up here; the overview list removes these nulls.
            return null;
        }

        private CheckOutOverviewViewModelConfig GetOverviewVmConfig()
        {
            // The wallet name depends only on the platform, not on the feature flags. iOS shows
            // Apple Pay and every other platform shows Google Pay, even when that option is not in
            // the list.
            string googlePayAppleText = GetResString(Text.GOOGLEPAY);
            if (_platformService.GetPlatform() == Platform.iOS)
            {
                googlePayAppleText = GetResString(Text.APPLEPAY);
            }
            return new CheckOutOverviewViewModelConfig
            {
                HeaderText = GetResString(Text.COMPLETE_PURCHASE),
                Detailtext = string.Format(GetResString(Text.COMPLETE_PURCHASE_DETAIL), GetResString(Text.PAYPAL), googlePayAppleText),
                CloseImage = CommonImageRessource.ICON_NAV_CLOSE
            };
        }

        private CheckOutReviewViewModelConfig GetReviewVmConfig(CheckOutResultModel model)
        {
            // Buy button text comes straight from the model. The label beneath it names the
            // model's pay method inside the sales-tax text.
            return new CheckOutReviewViewModelConfig
            {
                HeaderText = GetResString(Text.REVIEW_ORDER),
                BuyButtonText = model.ReviewButtonText,
                BuyButtonLabelText = string.Format(GetResString(Text.INCLUSIVE_SALES_TAX_PAY_WITH_PAY_METHOD), model.PayMethodName),
                CloseImage = CommonImageRessource.ICON_NAV_CLOSE,
                AccountExistsCommand = new AsyncCommand(async (sender, args) =>
                {
                    // Only the first command argument is checked. If it is not a
                    // CheckOutResultModel, the command does nothing.
                    if (args.FirstOrDefault() is CheckOutResultModel checkOutResultModel)
                    {
                        // The login dialog is prefilled with the email from the review. If the
                        // app's account view model is among the main view model's sub view models,
                        // a successful login calls its LoginSuccessful; otherwise the callback
                        // does nothing.
                        var myNorraviaViewModel = _presenter.MainViewModel.SubViewModels.GetViewModel<IMyAppViewModel>();
                        var loginViewModel = _coreApp.GetService<INorraviaLoginViewModel>();
                        loginViewModel.Setup(() => myNorraviaViewModel?.LoginSuccessful(), checkOutResultModel.Email);
                        await _presenter.PresentDialogAsync(loginViewModel);
                    }
                })
            };
        }
        #endregion
    }
}
