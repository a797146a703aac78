/*
 * Runs the checks that gate buying or activating a ticket, for one product or a whole shopping
 * cart, and returns a PrePurchaseResult whose Success and ErrorText tell the caller whether to go
 * on. A check either passes silently or presents a modal dialog through the presenter. Its buttons
 * are commands that set a captured local flag and dismiss the dialog, and the flag is read once
 * the awaited PresentDialogAsync returns. Checks run in a fixed order, and the first failure skips
 * the rest: terms acceptance, then (for single products) the immediately-valid notice, the
 * time-ticket notice, duplicate tickets in the wallet, and the month-already-started preselling
 * rule. The cart path scans all items once to find the first item that triggers each check, then
 * runs those dialogs with cart-specific texts. Per-user "do not show again" choices are stored in
 * the key-value database as SwitchSettingsDbEntry lists, under keys read from configuration and
 * matched by the session e-mail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Ralranor.Api.Core;
using Ralranor.Api.Core.BaseTypes;
using Ralranor.Api.Core.Contracts;
using Ralranor.Api.Core.Extensions;
using Ralranor.App.Norravia.Product;
using Ralranor.App.Norravia.Settings;
using Ralranor.App.Norravia.Theme;
using Ralranor.App.Norravia.ViewModels;
using Ralranor.App.Common;
using Ralranor.App.Common.Models;
using Ralranor.App.Common.ProductPresentation.ProductDialog;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.PurchaseLogic;
using Ralranor.App.Common.Settings;
using Ralranor.App.Common.ShoppingCart;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Common.ViewModels.LegalViewModel;
using Ralranor.App.Common.ViewModels.TermsUpdate;
using Ralranor.App.Common.Wallet;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Collections;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Menus;
using Ralranor.App.Core.Utilities;
using Ralranor.App.Module.PurchaseConfiguration;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Common;
using Ralranor.App.Module.TicketingApp;
using Ralranor.App.Module.TicketingApp.Resources;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using Ralranor.App.UITest.Shared;
using Ralranor.App.UITest.Shared.Norravia;
using WalletItem = Ralranor.App.Module.TicketingApp.WalletItem;
using IShoppingCart = Ralranor.App.Common.ShoppingCart.IShoppingCart;

namespace Ralranor.App.Norravia.Utilities
{
    /// <summary>
    /// Holds no state of its own between calls beyond the injected services, so every check
    /// re-reads the session, the wallet and the key-value database when it runs.
    /// </summary>
    public class NorraviaPrePurchaseHelper : IPrePurchaseHelper
    {
        private readonly ICoreApp _coreApp;
        private readonly IPresenter _presenter;
        private readonly IResourcesCacheService _resourcesCacheService;
        private readonly IVasWebApi _vasWebApi;
        /// <summary>
        /// Key-value store holding the per-user "do not show again" lists for the time-ticket and
        /// immediately-valid notices; each list is read and written whole under one configured key.
        /// </summary>
        private readonly IKeyValueDatabase _db;
        /// <summary>
        /// Only three flags are read: ShowTermsUpdateView gates the terms check, UseSSO2 skips it,
        /// and AlwaysShowTimeTicketsInfo overrides stored opt-outs for the time-ticket notice.
        /// </summary>
        private readonly NorraviaFeatureFlags _featureFlags;
        private readonly ITicketingServiceApp _ticketingService;
        /// <summary>
        /// Server time, not device time, is the reference for the remaining-validity windows of
        /// wallet items and for the preselling month comparison.
        /// </summary>
        private readonly ITimeService _timeService;

        private readonly IWalletService _walletService;

        private readonly ISystemInfoHelper _systemInfoHelper;

        /// <summary>
        /// Only stores the dependencies; no service is called until one of the check methods runs.
        /// </summary>
        public NorraviaPrePurchaseHelper(ICoreApp coreApp, 
                                    IPresenter presenter,
                                    IResourcesCacheService resourcesCacheService, 
                                    IVasWebApi vasWebApi, 
                                    IKeyValueDatabase keyValueDatabase, 
                                    ITimeService timeService,
                                    ITicketingServiceApp ticketingService,
                                    IWalletService walletService,
                                    ISystemInfoHelper systemInfoHelper,
                                    IFeatureFlags featureFlags)
        {
            _coreApp = coreApp;
            _presenter = presenter;
            _resourcesCacheService = resourcesCacheService;
            _vasWebApi = vasWebApi;
            _db = keyValueDatabase;
            _timeService = timeService;
            _ticketingService = ticketingService;
            _walletService = walletService;
            _systemInfoHelper = systemInfoHelper;
            // The registered IFeatureFlags must be a NorraviaFeatureFlags instance; any other
            // implementation throws InvalidCastException here, when the helper is constructed.
            _featureFlags = (NorraviaFeatureFlags) featureFlags;
        }

        /// <summary>
        /// Every dialog string in this class is resolved through the resources cache by its
        /// text-resource key, so the texts follow whatever language that cache serves.
        /// </summary>
        private string GetResString(ITextResource resEnum)
        {
            return _resourcesCacheService.GetResString(resEnum);
        }
        
        /// <summary>
        /// Activation runs only the duplicate-in-wallet check, with its single-product texts.
        /// Declining yields the time-ticket error text even when the product is a flex ticket,
        /// because the same text is used for both categories.
        /// </summary>
        public async Task<PrePurchaseResult> PreTicketActivationCheck(ProductItem product)
        {
            var result = new PrePurchaseResult { Success = true };

            if (!await ShowTicketsOfSpecificTypeAlreadyInWalletInfo(product))
            {
                result.Success = false;
                result.ErrorText = Text.SHOPPING_CART_TIME_TICKET_ERROR;
            }

            return result;
        }

        /// <summary>
        /// Single-product purchase path. A user flagged as app-clip is stopped before any other
        /// check. Otherwise each later step runs only while Success is still true, so the ErrorText
        /// returned is the one from the first step that failed.
        /// </summary>
        public async Task<PrePurchaseResult> PrePurchaseCheck(ProductItem product)
        {
            var result = new PrePurchaseResult { Success = true };
            
            // The null-conditional chain treats a missing service or session as a regular user, so
            // only an explicit IsAppClipUser of true takes this branch.
            if (_ticketingService?.Session?.IsAppClipUser == true)
            {
                result.Success = false;
                // The list is passed to Setup while empty and the buttons are added afterwards;
                // the dialog works with this same list instance, so the buttons exist by the time
                // it is presented.
                var menuItems = new ObservableList<MenuItem>();                
                var errordialogVm = _coreApp.GetService<IErrorDialogViewModel>();
                errordialogVm.Setup(GetResString(Module.Ticketing.Text.ALERT), GetResString(Module.Ticketing.Text.APPCLIP_UPGRADE_DESCRIPTION),
                    UITestAutomationNorravia.TIME_TICKETS_BUY_INFO, menuItems);
                
                errordialogVm.CloseDialogCommand = new AsyncCommand(async () => {
                    await _presenter.DismissDialogAsync(errordialogVm);
                });             
                var acceptButton = new Common.MenuItems.StyledButtonMenuItem(_coreApp)
                {
                    TestAutomationId = errordialogVm.ErrorDialogAcceptButtonAutomationId,
                    Title = GetResString(Module.Ticketing.Text.REGISTER)
                };
                // Only the Register button attaches the upgrade view model to the captured result.
                // Cancel or close leaves OnErrorNextViewModel null while Success stays false.
                acceptButton.ButtonCommand = new AsyncCommand(acceptButton, async () => {
                     result.OnErrorNextViewModel = _coreApp.GetService<INorraviaAppClipUpgradeViewModel>(); 
                    await _presenter.DismissDialogAsync(errordialogVm);
                });
                var cancelButton = new Common.MenuItems.StyledButtonMenuItem(_coreApp)
                {
                    TestAutomationId = errordialogVm.ErrorDialogCancelButtonAutomationId,
                    Title = GetResString(Module.Ticketing.Text.CANCEL)
                };
                
                cancelButton.ButtonCommand = new AsyncCommand(cancelButton, async () => {
                    await _presenter.DismissDialogAsync(errordialogVm);
                });
                
                menuItems.Add(acceptButton);
                menuItems.Add(cancelButton);
                await _presenter.PresentDialogAsync(errordialogVm);
                
                // Returns with Success false but no ErrorText; the only extra signal is
                // OnErrorNextViewModel, which is set when the user chose to register.
                return result;
            }
            
            bool agbAccepted = true;
            // Terms are checked only for a logged-in session user and only when the
            // ShowTermsUpdateView flag is on; without a user, purchase continues as if the terms
            // were accepted.
            if (_ticketingService.Session?.User != null && _featureFlags.ShowTermsUpdateView)
            {
                agbAccepted = await CheckTermsAcceptance();
            }
            if (!agbAccepted)
            {
                result.Success = false;
                result.ErrorText = Text.TICKET_PURCHASE_TERMS_DENIED_ERROR;
                return result;
            }

            if (result.Success)
            {
                // Shows the notice only for products whose validity start cannot be chosen; see
                // ShowImmediatelyValidTicketInfo for when it passes without a dialog.
                if (!await ShowImmediatelyValidTicketInfo(product))
                {
                    result.Success = false;
                    result.ErrorText = Text.TICKET_PURCHASE_IMMEDIATELY_INFO_DENIED;
                } 
            }

            if (result.Success)
            {
                if (!await ShowTimeTicketInfo(product))
                {
                    result.Success = false;
                    result.ErrorText = Text.SHOPPING_CART_TIME_TICKET_ERROR;
                }
            }

            if (result.Success)
            {
                // Runs the wallet duplicate check for both time and flex tickets, but the failure
                // text is always the time-ticket one.
                if (!await ShowTicketsOfSpecificTypeAlreadyInWalletInfo(product))
                {
                    result.Success = false;
                    result.ErrorText = Text.SHOPPING_CART_TIME_TICKET_ERROR;
                }
            }

            if (result.Success)
            {
               if (!await ShowPreSellingRulesInfo(product))
               {
                   result.Success = false;
                   result.ErrorText = Text.PRESELLING_RULES_DECLINED;
               } 
            }

            return result;
        }

        /// <summary>
        /// Cart path: same terms gate as the single-product check, then one scan of the cart and at
        /// most three dialogs. The immediately-valid notice and the app-clip check are not part of
        /// this path.
        /// </summary>
        public async Task<PrePurchaseResult> PrePurchaseCheck(IShoppingCart shoppingCart)
        {
            var result = new PrePurchaseResult { Success = true };

            bool agbAccepted = true;
            if (_ticketingService.Session?.User != null && _featureFlags.ShowTermsUpdateView)
            {
                agbAccepted = await CheckTermsAcceptance();
            }

            if (!agbAccepted)
            {
                result.Success = false;
                result.ErrorText = Text.TICKET_PURCHASE_TERMS_DENIED_ERROR;
                return result;
            }

            // 1. Scan all items of the shopping cart in one enumeration cycle
            var shoppingCartPrePurchaseScan = await ScanShoppingCartForPrePurchaseInfo(shoppingCart);
            
            // Each scan hit is the first cart item that triggered that condition, so at most one
            // dialog per kind is shown however many matching items the cart holds.
            if (result.Success && shoppingCartPrePurchaseScan.TimeTicketInfoProductItem != null)
            {
                if (!await ShowTimeTicketInfo(shoppingCartPrePurchaseScan.TimeTicketInfoProductItem))
                {
                    result.Success = false;
                    result.ErrorText = Text.SHOPPING_CART_TIME_TICKET_ERROR;
                }
            }
            
            if (result.Success && shoppingCartPrePurchaseScan.TimeTicketInWalletProductItem != null)
            {
                // The scan hit only shows that some long-valid time ticket exists in the wallet.
                // The dialog method checks again with the item's validity date range, so a hit can
                // still pass without a dialog.
                if (!await ShowTicketsOfSpecificTypeAlreadyInWalletInfo(shoppingCartPrePurchaseScan.TimeTicketInWalletProductItem, true))
                {
                    result.Success = false;
                    result.ErrorText = Text.SHOPPING_CART_TIME_TICKET_ERROR;
                }
            }
            
            if (result.Success && shoppingCartPrePurchaseScan.PresellingRulesProductItem != null)
            {
                // isShoppingCart selects the texts that name the product, because in a cart the
                // user must know which item the warning refers to.
                if (!await ShowPreSellingRulesInfo(shoppingCartPrePurchaseScan.PresellingRulesProductItem, true))
                {
                    result.Success = false;
                    result.ErrorText = Text.PRESELLING_RULES_DECLINED;
                } 
            }

            return result;
        }

        /// <summary>
        /// Walks the cart once and returns the first item for each of four conditions, stopping
        /// early when all four are found. An empty cart returns four nulls, which makes the cart
        /// check succeed after the terms step.
        /// </summary>
        private async Task<(ProductItem TimeTicketInfoProductItem, ProductItem TimeTicketInWalletProductItem, ProductItem PresellingRulesProductItem, ProductItem FlexTicketInfoProductItem)> ScanShoppingCartForPrePurchaseInfo(
            IShoppingCart shoppingCart)
        {
            ProductItem timeTicketInfoProductItem = null;
            ProductItem timeTicketInWalletProductItem = null;
            ProductItem presellingRulesProductItem = null;
            ProductItem flexTicketInfoProductItem = null;
            
            // 2. Check if Time and Presale rule information should be shown
            bool dontShowTimeTicketsNotification = false;
            // Reads the same opt-out key as ShowTimeTicketInfo, but through the synchronous
            // GetValues call.
            var timeTicketsNoficationKey = _coreApp.GetService<IConfiguration>().GetValue<string>(CommonConfigValues.DB_NOTIFICATION_TIMETICKET_SHOPPING);
            var notificationValues = _db.GetValues<SwitchSettingsDbEntry>(timeTicketsNoficationKey);
            if (notificationValues != null)
            {
                // Any entry whose User matches the session id counts as an opt-out; the entry's
                // DontShowAgain value is not looked at.
                var td = notificationValues.FirstOrDefault(n => n.User == this.SessionUserId());
                if (td != null)
                {
                    dontShowTimeTicketsNotification = true; 
                }
            }

            // The feature flag wins over a stored opt-out, so with it on the notice item is always
            // picked.
            if (_featureFlags.AlwaysShowTimeTicketsInfo)
            {
                dontShowTimeTicketsNotification = false;
            }

            foreach (var shoppingCartItem in shoppingCart.GetItems())
            {
                // A. TimeTicket Info
                if (timeTicketInfoProductItem == null)
                {
                    // Time tickets are recognised only by a GattungId starting with "007" or
                    // "008", using ordinal comparison so culture settings cannot change the match.
                    if (shoppingCartItem.ProductItem.GattungId.StartsWith("008", StringComparison.Ordinal) ||
                        shoppingCartItem.ProductItem.GattungId.StartsWith("007", StringComparison.Ordinal))
                    {
                        // Two specific GattungIds inside that range never trigger the notice, and
                        // a user opt-out suppresses it for all items in the cart.
                        if (shoppingCartItem.ProductItem.GattungId != NorraviaTicketItemHelperConstants.PupilMonthTicketGattungsId &&
                            shoppingCartItem.ProductItem.GattungId != NorraviaTicketItemHelperConstants.BerlinMonthSTicketGattungsId && !dontShowTimeTicketsNotification)
                        {
                            timeTicketInfoProductItem = shoppingCartItem.ProductItem;
                        }
                    }
                }
                
                // B. TimeTicket in Wallet
                if (timeTicketInWalletProductItem == null)
                {
                    if (shoppingCartItem.ProductItem.GattungId.StartsWith("008", StringComparison.Ordinal) ||
                        shoppingCartItem.ProductItem.GattungId.StartsWith("007", StringComparison.Ordinal))
                    {
                        // The wallet is refreshed before each lookup, once for every matching
                        // time-ticket item until a hit is found, so long carts may trigger several
                        // refreshes.
                        await _walletService.UpdateWalletAsync(false);

                        // Unlike the dialog check, this lookup ignores the selected date. Any
                        // non-refunded "007"/"008" wallet item with more than two days left
                        // counts; for example, 47 hours left does not match and 49 hours does.
                        if (_walletService.GetWalletDbItems().FirstOrDefault(wi => !wi.IsRefunded 
                                                                       && (wi.ValidToMax - _timeService.CurrentServerTime) > TimeSpan.FromDays(2) 
                                                                       && (wi.GattungsId.StartsWith("007", StringComparison.Ordinal) || wi.GattungsId.StartsWith("008", StringComparison.Ordinal)))
                         != null)
                        {
                            timeTicketInWalletProductItem = shoppingCartItem.ProductItem;
                        }
                    }
                }
                
                // C. FlexTicket in Wallet
                if (flexTicketInfoProductItem == null)
                {
                    if (shoppingCartItem.ProductItem.GattungId == NorraviaTicketItemHelperConstants.FlexTicketGattungsId)
                    {
                        await _walletService.UpdateWalletAsync(false);

                        // Flex tickets use an exact GattungId match and a two-hour
                        // remaining-validity window; this result is returned to the caller but no
                        // cart step here consumes it.
                        if (_walletService.GetWalletDbItems().FirstOrDefault(wi => !wi.IsRefunded 
                                                                       && (wi.ValidToMax - _timeService.CurrentServerTime) > TimeSpan.FromHours(2) 
                                                                       && (wi.GattungsId == NorraviaTicketItemHelperConstants.FlexTicketGattungsId)) 
                         != null)
                        {
                            flexTicketInfoProductItem = shoppingCartItem.ProductItem;
                        }
                    }
                }
                
                // D. Presale calc
                var beginParameter = shoppingCartItem.ProductItem.GetParameter(ParamOnScreenTypeType.ValidFrom) as BeginParameter;
                // Example with server time on the 15th of a month: an item whose month-based
                // BeginParameter starts on the 1st of that same month and year is picked. The same
                // item on the 1st, or selected for the next month, is not.
                var currentSerivceTime = _timeService.CurrentServerTime;
                if (presellingRulesProductItem == null)
                {
                    if (beginParameter != null && beginParameter.RequestStartsOnFirst && beginParameter.TimeUnit == TimeUnitType.Month)
                    {
                        if (currentSerivceTime.Year == beginParameter.SelectedDate.Year)
                        {
                            if (currentSerivceTime.Month == beginParameter.SelectedDate.Month 
                                && currentSerivceTime.Day != 1)
                            {
                                presellingRulesProductItem = shoppingCartItem.ProductItem;
                            }
                        }
                    }
                }

                // The early exit requires all four hits; if any condition never occurs, every item
                // is visited.
                if (timeTicketInfoProductItem != null && timeTicketInWalletProductItem != null && presellingRulesProductItem != null && flexTicketInfoProductItem != null)
                {
                    break;
                }
            }

            return (timeTicketInfoProductItem, timeTicketInWalletProductItem, presellingRulesProductItem, flexTicketInfoProductItem);
        }

        /// <summary>
        /// Returns false only when a newer Agb or Dse document exists and the user declines the
        /// terms dialog. Load failures, missing data and the UseSSO2 flag all return true, so they
        /// never block a purchase.
        /// </summary>
        private async Task<bool> CheckTermsAcceptance()
        {
            if (_featureFlags.UseSSO2)
            {
                return true;
            }

            LanguageId currentLang = _systemInfoHelper.GetLanguage();

            // Both documents are loaded for the current UI language first, and only then read with
            // GetContent; the results of these load calls are not inspected.
            await _ticketingService.LoadContent(BaseResourcesCacheService.FromLanguage(currentLang),
                LegalDocumentExtensions.ContentFileName(LegalDocument.Agb), LegalDocumentExtensions.ContentFileExtension(LegalDocument.Agb),
                LegalDocumentExtensions.ContentFolderName(LegalDocument.Agb), LegalDocumentExtensions.ContentSubPath(LegalDocument.Agb));

            await _ticketingService.LoadContent(BaseResourcesCacheService.FromLanguage(currentLang),
                LegalDocumentExtensions.ContentFileName(LegalDocument.Dse), LegalDocumentExtensions.ContentFileExtension(LegalDocument.Dse),
                LegalDocumentExtensions.ContentFolderName(LegalDocument.Dse), LegalDocumentExtensions.ContentSubPath(LegalDocument.Dse));
            
            IResult<IContent, ContentError> agbLoadingResult = await _ticketingService.GetContent(BaseResourcesCacheService.FromLanguage(currentLang),
                LegalDocumentExtensions.ContentFileName(LegalDocument.Agb), LegalDocumentExtensions.ContentFileExtension(LegalDocument.Agb),
                LegalDocumentExtensions.ContentFolderName(LegalDocument.Agb), LegalDocumentExtensions.ContentSubPath(LegalDocument.Agb));
            
            IResult<IContent, ContentError> dentresult = await _ticketingService.GetContent(BaseResourcesCacheService.FromLanguage(currentLang),
                LegalDocumentExtensions.ContentFileName(LegalDocument.Dse), LegalDocumentExtensions.ContentFileExtension(LegalDocument.Dse),
                LegalDocumentExtensions.ContentFolderName(LegalDocument.Dse), LegalDocumentExtensions.ContentSubPath(LegalDocument.Dse));
            
            // Each nested condition falls through to return true when unmet, so a server problem
            // with either document skips the comparison entirely.
            if (agbLoadingResult.Success && dentresult.Success)
            {
                if (agbLoadingResult.Content?.Data != null)
                {
                    if (dentresult.Content?.Data != null)
                    {
                        var serverAgbDate = agbLoadingResult.Content.LastModified;
                        var serverDseDate = dentresult.Content.LastModified;

                        // Feature flag UseSSO2 must be false here!
                        if (_ticketingService.Session.User.DataProtectionRulesAcceptanceDate == null ||
                            _ticketingService.Session.User.GeneralTermsAndConditionsAcceptanceDate == null)
                        {
                            // A missing acceptance date triggers a fresh login with the stored
                            // credentials, so the session user is reloaded before the dates are
                            // read again below.
                            await _ticketingService.Login(_ticketingService.Session.Credentials);
                        }
                        
                        // A date still missing after login becomes a fixed early date, so any
                        // server document date is newer and the terms dialog is shown.
                        var agb = _ticketingService.Session.User.GeneralTermsAndConditionsAcceptanceDate ??
                                      new DateTime(1920, 1, 1);

                        var dse = _ticketingService.Session.User.DataProtectionRulesAcceptanceDate ??
                                      new DateTime(1920, 1, 1);

                        // The acceptance dates are DateTime values converted to DateTimeOffset for
                        // the comparison; .NET gives Local and Unspecified values the local
                        // offset, so their Kind affects the result. One newer document is enough
                        // to show the dialog.
                        if (serverAgbDate > (DateTimeOffset)agb || serverDseDate > (DateTimeOffset)dse)
                        {
                            ITermsUpdateViewModel tuvm = _coreApp.GetService<ITermsUpdateViewModel>();
                            await _presenter.PresentDialogAsync(tuvm);
                            // AcceptanceState is read after the awaited presentation, so the
                            // dialog's own handling decides the outcome; any state other than
                            // accepted blocks the purchase.
                            if(!tuvm.AcceptanceState)
                            {
                                return false;
                            }
                        }
                    }
                }
            }

            return true;
        }
        
        /// <summary>
        /// Applies only to products whose BeginParameter is month-based and starts on the 1st, with
        /// a selected month equal to the current server month and year, on any day but the 1st.
        /// Every other product returns true without a dialog.
        /// </summary>
        private async Task<bool> ShowPreSellingRulesInfo(ProductItem product, bool isShoppingCart = false)
        {
            bool preSellingRulesAccepted = true;
            
            var parameter = product.GetParameter(ParamOnScreenTypeType.ValidFrom);
            var beginParameter = parameter as BeginParameter;
            var currentSerivceTime = _timeService.CurrentServerTime;

            if (beginParameter != null && beginParameter.RequestStartsOnFirst && beginParameter.TimeUnit == TimeUnitType.Month)
            {
                if (currentSerivceTime.Year == beginParameter.SelectedDate.Year)
                {
                    if (currentSerivceTime.Month == beginParameter.SelectedDate.Month 
                        && currentSerivceTime.Day != 1)
                    {
                        // Month name and year are formatted with the current culture, so the
                        // dialog shows the month in the device language.
                        string currentMonthString = beginParameter.SelectedDate.ToString("MMMM yyyy");

                        // Remaining days are counted from today to the month's end, today
                        // excluded. For example, a 31-day month on server day 10 gives 31 - 10 =
                        // 21.
                        int remaining = DateTime.DaysInMonth(beginParameter.SelectedDate.Year, beginParameter.SelectedDate.Month) - currentSerivceTime.Day;

                        var detailText = string.Format(GetResString(Text.INFO_MONTH_ALREADY_STARTED), currentMonthString, remaining);
                        var presImageDialogViewModelAutomationId = UITestAutomationNorravia.INFO_MONTH_ALREADY_STARTED;
                        // The cart variant also passes the product name, resolved through the
                        // resource cache from product.Name, as the first format argument.
                        if (isShoppingCart)
                        {
                            detailText = string.Format(GetResString(Text.INFO_MONTH_ALREADY_STARTED_TICKET_SPECIFIED), GetResString(product.Name), currentMonthString, remaining);
                            presImageDialogViewModelAutomationId = UITestAutomationNorravia.INFO_MONTH_ALREADY_STARTED_TICKET_SPECIFIED;
                        }

                        var menuItems = new ObservableList<MenuItem>();
                        var errordialogVm = _coreApp.GetService<IErrorDialogViewModel>();
                        errordialogVm.Setup(
                        "", 
                        detailText,
                            presImageDialogViewModelAutomationId, 
                            menuItems);
                        
                        // Closing the dialog counts as declining, the same as the cancel button.
                        errordialogVm.CloseDialogCommand = new AsyncCommand(async () => {
                            preSellingRulesAccepted = false;
                            await _presenter.DismissDialogAsync(errordialogVm);
                        });
                        
                        var acceptButton = new Common.MenuItems.StyledButtonMenuItem(_coreApp)
                        {
                            TestAutomationId = errordialogVm.ErrorDialogAcceptButtonAutomationId,
                            Title = GetResString(Text.ACCEPT)
                        };
                        acceptButton.ButtonCommand = new AsyncCommand(acceptButton, async () => {
                            preSellingRulesAccepted = true;
                            await _presenter.DismissDialogAsync(errordialogVm); });
                        
                        var cancelButton = new Common.MenuItems.StyledButtonMenuItem(_coreApp, ButtonColorsModel.CANCEL)
                        {
                            TestAutomationId = errordialogVm.ErrorDialogCancelButtonAutomationId,
                            Title = GetResString(Text.CANCEL)
                        };
                        
                        cancelButton.ButtonCommand = new AsyncCommand(cancelButton, async () => {
                            preSellingRulesAccepted = false;
                            await _presenter.DismissDialogAsync(errordialogVm);
                        });

                        menuItems.Add(acceptButton);
                        menuItems.Add(cancelButton);
                        await _presenter.PresentDialogAsync(errordialogVm);
                    }
                }
            }
            
            // Starts true and is reset by the dialog commands; it is read after the awaited
            // presentation.
            return preSellingRulesAccepted;
        }

        /// <summary>
        /// Decides whether a wallet item overlaps the product's selected start, at the granularity
        /// of the parameter's RequestUnit. A null item or parameter returns false, so the wallet
        /// dialog is never shown for products without a BeginParameter.
        /// </summary>
        private bool HasAlreadyWalletItemInDateRange(WalletItem item, BeginParameter beginParameter)
        {
            if (beginParameter == null || item == null) return false;
            
            var result = true;
            // Switches on RequestUnit, not TimeUnit; any unit not listed keeps the initial true,
            // so every wallet item of the right type then counts.
            switch (beginParameter.RequestUnit)
            {
                case TimeUnitType.Minute:
                    // Compares only the minute component. For example, a selection at 10:15 and a
                    // wallet item valid from 14:15 match. A missing ValidFrom makes the lifted
                    // comparison false.
                    result = beginParameter.SelectedDate.Minute == item.LayoutData?.ValidFrom?.Minute ? true : false;
                    break;
                case TimeUnitType.Hour:
                    // Compares only the hour component, so the same hour on different days
                    // matches.
                    result = beginParameter.SelectedDate.Hour == item.LayoutData?.ValidFrom?.Hour ? true : false;
                    break;
                case TimeUnitType.Day:
                    // The selected date must lie strictly between ValidFrom and ValidTo; equal
                    // endpoints or a missing LayoutData give false.
                    result = beginParameter.SelectedDate > item.LayoutData?.ValidFrom && beginParameter.SelectedDate < item.LayoutData?.ValidTo ? true : false;
                    break;
                case TimeUnitType.Week:
                    // Compares ISO-8601 week numbers, ignoring the year. When ValidFrom is
                    // missing, the item counts as overlapping, and the break inside the inner if
                    // leaves the switch with false.
                    if (item != null && item.LayoutData?.ValidFrom != null)
                    {
                        if (beginParameter.SelectedDate.GetIso8601WeekOfYear() != item.LayoutData.ValidFrom.Value.GetIso8601WeekOfYear())
                        {
                            result = false;
                            break;
                        }
                    }
                    result = true;
                    break;
                case TimeUnitType.Month:
                    // Compares only the month number, so the same month in another year matches.
                    result = beginParameter.SelectedDate.Month == item.LayoutData?.ValidFrom?.Month ? true : false;
                    break;
            }
            
            return result;
        }

        /// <summary>
        /// Asks whether to go ahead when a comparable ticket is already in the wallet. Products
        /// that are neither time nor flex tickets return true without touching the wallet.
        /// </summary>
        private async Task<bool> ShowTicketsOfSpecificTypeAlreadyInWalletInfo(ProductItem productItem, bool isShoppingCart = false)
        {
            bool ticketsOfSpecificTypeAlreadyInWalletInfoAccepted = true;

            var isFlexTicket = productItem.GattungId == NorraviaTicketItemHelperConstants.FlexTicketGattungsId;
            var isTimeTicket = (productItem.GattungId.StartsWith("008", StringComparison.Ordinal) 
                        || productItem.GattungId.StartsWith("007", StringComparison.Ordinal));

            if (isTimeTicket || isFlexTicket)
            {
                var parameter = productItem.GetParameter(ParamOnScreenTypeType.ValidFrom);
                var beginParameter = parameter as BeginParameter;
                var selectedDate = beginParameter?.SelectedDate;

                await _walletService.UpdateWalletAsync(false);

                var currentWalletItems = _walletService.GetWalletDbItems();
                // Example: a wallet time ticket with 30 hours of validity left is ignored, since
                // 30 < 48, while a flex ticket with 3 hours left counts, since 3 > 2.
                var timeSpanCheckInHours = isFlexTicket ? 2 : 48; // FlexTicket = 2 hours; TimeTicket = 2 days!
                // A wallet item counts only if it is not refunded, outlasts the window, overlaps
                // the selected date per HasAlreadyWalletItemInDateRange, and is of the same
                // category: "007"/"008" prefixes for time tickets, the exact flex GattungId for
                // flex tickets.
                if (currentWalletItems.FirstOrDefault(wi => !wi.IsRefunded 
                                                            && (wi.ValidToMax - _timeService.CurrentServerTime) > TimeSpan.FromHours(timeSpanCheckInHours) 
                                                            && HasAlreadyWalletItemInDateRange(wi, beginParameter) 
                                                            && ((isTimeTicket && (wi.GattungsId.StartsWith("007", StringComparison.Ordinal) || wi.GattungsId.StartsWith("008", StringComparison.Ordinal)) ||
                                                               (isFlexTicket && wi.GattungsId == NorraviaTicketItemHelperConstants.FlexTicketGattungsId))))
                    != null)
                {
                    // Set to false before the dialog, so only the Yes command turns the result
                    // back to true.
                    ticketsOfSpecificTypeAlreadyInWalletInfoAccepted = false;
                    var menuItems = new ObservableList<MenuItem>();

                    // Four texts cover the two categories times the two contexts; the cart
                    // variants ask whether to continue.
                    var detailText = isFlexTicket ?
                        (isShoppingCart ? GetResString(NorraviaText.FLEX_TICKET_ALREADY_IN_WALLET_CONTINUE) : GetResString(NorraviaText.FLEX_TICKET_ALREADY_IN_WALLET)) :
                        (isShoppingCart ? GetResString(Text.TIME_TICKETS_ALREADY_IN_WALLET_CONTINUE) : GetResString(Text.TIME_TICKETS_ALREADY_IN_WALLET));

                    var presImageDialogViewModelAutomationId = isFlexTicket ?
                        (isShoppingCart ? UITestAutomationNorravia.FLEX_TICKET_ALREADY_IN_WALLET_CONTINUE : UITestAutomationNorravia.FLEX_TICKET_ALREADY_IN_WALLET) :
                        (isShoppingCart ? UITestAutomationNorravia.TIME_TICKETS_ALREADY_IN_WALLET_CONTINUE : UITestAutomationNorravia.TIME_TICKETS_ALREADY_IN_WALLET);
                    var errordialogVm = _coreApp.GetService<IErrorDialogViewModel>();
                    errordialogVm.Setup(
                        "",
                        detailText,
                         presImageDialogViewModelAutomationId,
                        menuItems);

                    var acceptButton = new Common.MenuItems.StyledButtonMenuItem(_coreApp)
                    {
                        TestAutomationId = errordialogVm.ErrorDialogAcceptButtonAutomationId,
                        Title = GetResString(Text.YES)
                    };
                    acceptButton.ButtonCommand = new AsyncCommand(acceptButton, async () =>
                    {
                        ticketsOfSpecificTypeAlreadyInWalletInfoAccepted = true;
                        await _presenter.DismissDialogAsync(errordialogVm);
                    });

                    var cancelButton = new Common.MenuItems.StyledButtonMenuItem(_coreApp, ButtonColorsModel.CANCEL)
                    {
                        TestAutomationId = errordialogVm.ErrorDialogCancelButtonAutomationId,
                        Title = GetResString(Text.NO)
                    };

                    cancelButton.ButtonCommand = new AsyncCommand(cancelButton, async () =>
                    {
                        ticketsOfSpecificTypeAlreadyInWalletInfoAccepted = false;
                        await _presenter.DismissDialogAsync(errordialogVm);
                    });

                    menuItems.Add(acceptButton);
                    menuItems.Add(cancelButton);
                    await _presenter.PresentDialogAsync(errordialogVm);
                }
            }

            return ticketsOfSpecificTypeAlreadyInWalletInfoAccepted;
        }

        /// <summary>
        /// Warns that a ticket without a selectable start is valid immediately. Returns true when
        /// no warning applies, when the user has opted out, or when the buy button was pressed.
        /// </summary>
        private async Task<bool> ShowImmediatelyValidTicketInfo(ProductItem productItem)
        {
            var ticketImmediatelyValidAccepted = true;
            var parameter = productItem.GetParameter(ParamOnScreenTypeType.ValidFrom);
            var beginParameter = parameter as BeginParameter;
            
            // MaxCount 0 on the start parameter marks a product with no selectable start. Bundle
            // tickets are warned only when they carry entitlements, while non-bundle tickets
            // always are.
            if (beginParameter != null && beginParameter.MaxCount == 0)
            {
                if ((productItem.IsBundleTicket && productItem.Entitlements > 0) || !productItem.IsBundleTicket)
                { 
                    ticketImmediatelyValidAccepted = false;

                    var dontShowImmediatelyValidNotification = false;
                    var immediatelyValidDbKey = _coreApp.GetService<IConfiguration>().GetValue<string>(CommonConfigValues.DB_NOTIFICATION_IMMEDIATELY_VALID_SHOPPING);
                    // Uses its own opt-out key, separate from the time-ticket notice, read
                    // asynchronously.
                    var notificationValues = await _db.GetValuesAsync<SwitchSettingsDbEntry>(immediatelyValidDbKey);
                    if (notificationValues != null)
                    {
                        var td = notificationValues.FirstOrDefault(n => n.User == this.SessionUserId());
                        if (td != null)
                        {
                            dontShowImmediatelyValidNotification = true; 
                        }
                    }

                    if (!dontShowImmediatelyValidNotification)
                    {
                        var image = NorraviaImageRessource.IMG_TICKET_VALIDITY;
                        var detailText = string.Format(GetResString(Text.TICKET_IMMEDIATLY_VALID_REMINDER), productItem.Title);
                        var buttonText = string.Format(GetResString(Text.BUY_TICKET_NOW_FORMAT), productItem.PriceString);
                        var viewModelConfig = new ImageDialogViewModelConfig()
                        {
                            ButtonText = buttonText, 
                            DetailImage = image, 
                            DetailText = detailText,
                            DoNotShowAgainText = GetResString(Text.DO_NOT_SHOW_NOTIFICATION_AGAIN),
                            SwitchVisibility = VisibilityState.Visible
                        };
                    
                        var imageDialogViewModel = _coreApp.GetService<IImageDialogViewModel>();
                        imageDialogViewModel.Config = viewModelConfig;
                        imageDialogViewModel.TestAutomationId = UITestAutomationNorravia.TICKETS_IMMEDIATELY_VALID_INFO;
                        // The buy button is the only command that sets the flag to true; closing
                        // the dialog any other way leaves it false.
                        imageDialogViewModel.ButtonCommand = new AsyncCommand(async () =>
                        {
                            ticketImmediatelyValidAccepted = true;
                            
                            await _presenter.DismissDialogAsync(imageDialogViewModel);
                        });
                    
                        await this._presenter.PresentDialogAsync(imageDialogViewModel);

                        // The opt-out is saved whenever the switch is on after the dialog, whether
                        // or not the buy button was pressed.
                        if (imageDialogViewModel.SwitchState)
                        {
                            var newDbEntry = new SwitchSettingsDbEntry()
                            {
                                DontShowAgain = true, 
                                User = this.SessionUserId()
                            };
                            if (notificationValues == null)
                            {
                                notificationValues = new List<SwitchSettingsDbEntry>();
                            }
                            
                            notificationValues.Add(newDbEntry);
                            // Writes the whole list back under the key, existing entries included;
                            // each opt-out appends another entry for the same user.
                            await _db.SetValuesAsync(immediatelyValidDbKey, notificationValues);
                        }
                    }
                    else
                    {
                        // A stored opt-out lets the purchase continue without showing anything.
                        ticketImmediatelyValidAccepted = true;
                    }
                }
            }

            return ticketImmediatelyValidAccepted;
        }

        /// <summary>
        /// Session e-mail, taken from the credentials first and then from the login customer data.
        /// When both are missing the id is null, and stored entries with a null User then match it.
        /// </summary>
        private string SessionUserId() => _vasWebApi.Session?.Credentials?.Email ?? _vasWebApi.Session?.LoginData?.Customer?.EMail;
        
        /// <summary>
        /// Shows the time-ticket notice for "007"/"008" products outside the two excluded
        /// GattungIds, unless the user opted out and the AlwaysShowTimeTicketsInfo flag is off.
        /// Declining blocks the purchase.
        /// </summary>
        private async Task<bool> ShowTimeTicketInfo(ProductItem product)
        {
            var timeTicketInfoAccepted = true;

            var dontShowTimeTicketsNotification = false;
            var timeTicketsNoficationKey = _coreApp.GetService<IConfiguration>().GetValue<string>(CommonConfigValues.DB_NOTIFICATION_TIMETICKET_SHOPPING);
            var notificationValues = await _db.GetValuesAsync<SwitchSettingsDbEntry>(timeTicketsNoficationKey);
            if (notificationValues != null)
            {
                var td = notificationValues.FirstOrDefault(n => n.User == this.SessionUserId());
                if (td != null)
                {
                    dontShowTimeTicketsNotification = true; 
                }
            }

            if (_featureFlags.AlwaysShowTimeTicketsInfo)
            {
                dontShowTimeTicketsNotification = false;
            }
            
            if ((product.GattungId.StartsWith("008", StringComparison.Ordinal) 
                || product.GattungId.StartsWith("007", StringComparison.Ordinal)))
            {
                if (product.GattungId != NorraviaTicketItemHelperConstants.PupilMonthTicketGattungsId 
                    && product.GattungId != NorraviaTicketItemHelperConstants.BerlinMonthSTicketGattungsId && !dontShowTimeTicketsNotification)
                {
                    // Set to false before presenting, and closing or cancelling keep it false;
                    // only Accept makes it true.
                    timeTicketInfoAccepted = false;
                    var menuItems = new ObservableList<MenuItem>();
                    var errordialogVm = _coreApp.GetService<IErrorDialogViewModel>();
                    errordialogVm.Setup(
                            "", 
                        GetResString(Text.TIME_TICKETS_BUY_INFO),
                        UITestAutomationNorravia.TIME_TICKETS_BUY_INFO, 
                            menuItems);
                    
                    errordialogVm.CloseDialogCommand = new AsyncCommand(async () => {
                        timeTicketInfoAccepted = false;
                        await _presenter.DismissDialogAsync(errordialogVm);
                    });

                    var doNotShowAgain = false;
                    // The "do not show again" switch is offered only when the flag does not force
                    // the notice, since an opt-out would be ignored otherwise.
                    if (!_featureFlags.AlwaysShowTimeTicketsInfo)
                    {
                        var doNotShowAgainSwitch = new Common.MenuItems.StyledSwitchMenuItem
                                                       ((SwitchColorsModel)null)
                                                   {Title = GetResString(Text.DO_NOT_SHOW_NOTIFICATION_AGAIN), State = false, IsVisible = VisibilityState.Visible};
                        // The switch state is copied into a captured local, which the Accept
                        // command reads later.
                        doNotShowAgainSwitch.StateChangedCommand = new ActionCommand(doNotShowAgainSwitch, () => {
                            doNotShowAgain = doNotShowAgainSwitch.State;
                        });
                        menuItems.Add(doNotShowAgainSwitch);
                    }
                    var acceptButton = new Common.MenuItems.StyledButtonMenuItem(_coreApp)
                    {
                        TestAutomationId = errordialogVm.ErrorDialogAcceptButtonAutomationId,
                        Title = GetResString(Text.ACCEPT)
                    };
                    acceptButton.ButtonCommand = new AsyncCommand(acceptButton, async () => {
                        timeTicketInfoAccepted = true;

                        // The opt-out is stored only on Accept; with the switch on and Cancel
                        // pressed, nothing is saved.
                        if (doNotShowAgain)
                        {
                            var newDbEntry = new SwitchSettingsDbEntry()
                            {
                                DontShowAgain = true, 
                                User = this.SessionUserId()
                            };
                            if (notificationValues == null)
                            {
                                notificationValues = new List<SwitchSettingsDbEntry>();
                            }
                            
                            notificationValues.Add(newDbEntry);
                            // Saves the appended list before the dialog is dismissed, so the next
                            // check in the same flow already sees the opt-out.
                            await _db.SetValuesAsync(timeTicketsNoficationKey, notificationValues);

                        }

                        await _presenter.DismissDialogAsync(errordialogVm);
                    });
                    
                    var cancelButton = new Common.MenuItems.StyledButtonMenuItem(_coreApp, ButtonColorsModel.CANCEL)
                    {
                        TestAutomationId = errordialogVm.ErrorDialogCancelButtonAutomationId,
                        Title = GetResString(Text.CANCEL)
                    };
                    cancelButton.ButtonCommand = new AsyncCommand(cancelButton, async () => {
                        timeTicketInfoAccepted = false;
                        await _presenter.DismissDialogAsync(errordialogVm);
                    });
                    
                    menuItems.Add(acceptButton);
                    menuItems.Add(cancelButton);
                    await _presenter.PresentDialogAsync(errordialogVm);
                }
            }

            return timeTicketInfoAccepted;
        }
    }
}
