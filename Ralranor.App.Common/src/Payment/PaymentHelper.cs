/*
 * Keeps the payment methods used for ticket purchases in step between a key-value cache and the
 * payment web API, and tracks one of them as the favourite. Cache reads first try a value stored
 * as PayMethodModel and, only when that yields null, read a PayMethodDatabaseEntry and convert it
 * with ToPayMethod. GetPayMethodModelsAsync and GetFavoritePayMethodAsync query the server,
 * confirm or choose the favourite through the SetFavoritePayMethod helpers and rewrite the cache,
 * while the Offline methods only read the cache. Writes of the favourite raise
 * FavoritePayMethodChanged, which CreateNewPayMethod listens to so it can learn what the user
 * picked in a dialog. FilterPayMethods drops Apple Pay and Google Pay entries when the device
 * reports them unavailable.
 */
namespace Ralranor.App.Common.Payment
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Threading.Tasks;
    using Database.KeyValueEntries;
    using Theme;
    using Settings;
    using ViewModels;
    using ViewModels.Payment;
    using ViewModels.Settings;
    using Module.Ticketing.Contracts;
    using Module.Ticketing.Contracts.Common;
    using Module.Ticketing.Contracts.Payment;
    using Module.Ticketing.TicketingService.Models.Shop;
    using Module.VasWebApi.Contracts.Payment;
    using Module.VasWebApi.Models.LogPay;
    using Module.VasWebApi.Models.Shop;
    using Module.VasWebApi.WebApi;
    using Ralranor.App.Core.Architecture;
    using Ralranor.App.Core.Contracts;
    using Ralranor.App.Core.Contracts.UserInterface;
    using Ralranor.App.Core.Extensions;
    using Ralranor.App.Module.TicketingApp;
    using Ralranor.Api.Core.Contracts;
    using ITicketingServiceApp = Ralranor.App.Module.TicketingApp.ITicketingServiceApp;
    using IAuthentication = Ralranor.App.Module.VasWebApi.WebApi.IAuthentication;
    using IVasWebApi = Ralranor.App.Module.VasWebApi.Contracts.IVasWebApi;
    using VasWebApiError = Ralranor.App.Module.VasWebApi.VasWebApiError;

    /// <summary>
    /// Shared by the payment screens: view models are created here, and all cache and server access
    /// for pay methods goes through this class so the cached list, the stored favourite and the
    /// change event stay consistent.
    /// </summary>
    public class PaymentHelper : IPaymentHelper
    {
        /// <summary>
        /// Taken from coreApp.Current once in the constructor, so later changes to the current
        /// context are not seen here.
        /// </summary>
        protected readonly IAppContext App;

        /// <summary>
        /// Key of the cached list of pay methods; the favourite is stored separately under
        /// _preferredPayMethodDbKey.
        /// </summary>
        private const string PayMethodsDbKey = "PayMethods";

        private readonly ICoreApp _coreApp;
        private readonly IPresenter _presenter;
        private readonly IResourcesCacheService _resourcesCacheService;
        private readonly IKeyValueDatabase _db;
        private readonly ISystemInfoHelper _systemInfoHelper;
        private readonly IVasWebApi _vasWebApi;
        /// <summary>
        /// Read from configuration, so apps sharing this class can keep their favourite under
        /// different keys.
        /// </summary>
        private readonly string _preferredPayMethodDbKey;
        /// <summary>
        /// Handed to every registration view model created by CreateRegisterPayMethodViewModel.
        /// </summary>
        private readonly RegisterPayMethodLogo _registerPayMethodLogo;

        public PaymentHelper(ICoreApp coreApp, IPresenter presenter, IResourcesCacheService resourcesCacheService,
            IKeyValueDatabase db, IVasWebApi vasWebApi, ISystemInfoHelper systemInfoHelper, IConfiguration configuration,
            PaymentHelperConfig paymentHelperConfig = null)
        {
            _coreApp = coreApp;
            App = coreApp.Current;
            _presenter = presenter;
            _resourcesCacheService = resourcesCacheService;
            _db = db;
            _vasWebApi = vasWebApi;
            _systemInfoHelper = systemInfoHelper;
            // Falls back to RegisterPayMethodLogo.None when no config object is passed or its logo
            // setting is null.
            _registerPayMethodLogo = paymentHelperConfig?.RegisterPayMethodLogo ?? RegisterPayMethodLogo.None;
            // No default is applied here; whatever the configuration returns for the setting
            // becomes the database key.
            _preferredPayMethodDbKey =
                configuration.GetValue<string>(CommonConfigValues.SettingsPreferredPayMethodDbKey);

            LoadingPayMethodsInProgress = false;
        }

        /// <summary>
        /// Set true at the start of GetPayMethodModelsAsync and back to false just before it
        /// returns, so the UI can tell that a server refresh is running.
        /// </summary>
        public bool LoadingPayMethodsInProgress { get; private set; }

        /// <summary>
        /// Create a PayMethodsViewModel
        /// </summary>
        public virtual IPayMethodsViewModel CreatePayMethodsViewModel(
            PayMethodsViewModelInitType initType = PayMethodsViewModelInitType.Default)
        {
            // The view model comes from the service container and gets its init type before anyone
            // presents it, since the dialog's dismiss behaviour depends on it.
            var payMethodsVm = _coreApp.GetService<IPayMethodsViewModel>();
            payMethodsVm.InitType = initType;
            return payMethodsVm;
        }

        /// <summary>
        /// Create a RegisterPayMethodViewModel
        /// </summary>
        public virtual IRegisterPayMethodViewModel CreateRegisterPayMethodViewModel(
            IPayMethodsViewModel paymethodsVm)
        {
            // The registration view model keeps a reference to the list view model it was opened
            // from, so the two dialogs can work together.
            var registerPayMethodVm = _coreApp.GetService<IRegisterPayMethodViewModel>();
            registerPayMethodVm.PayMethodsVm = paymethodsVm;
            registerPayMethodVm.RegisterPayMethodLogo = _registerPayMethodLogo;
            return registerPayMethodVm;
        }

        /// <summary>
        /// Check and show PayMethodsVm or RegisterPayMethodVm if no payMethods available
        /// </summary>
        public async Task<PayMethodModel> CreateNewPayMethod(
            PayMethodsViewModelInitType initType = PayMethodsViewModelInitType.DismissAfterSelectPayMethodSync)
        {
            // Stays null unless the asynchronous init type is used and the user actually changed
            // the favourite, so every other init type returns null.
            PayMethodModel result = null;
            var tcs = new TaskCompletionSource<PayMethodModel>();

            EventHandler handler = null;

            // The handler is attached before the dialog is shown so a favourite change made inside
            // the dialog is not missed. TrySetResult is used because the event can fire several
            // times; only the first result counts.
            if (initType == PayMethodsViewModelInitType.DismissAfterSelectPayMethodAsync)
            {
                handler = (sender, args) => 
                {
                    var payMethod = GetFavoritePayMethodOffline();
                    tcs.TrySetResult(payMethod);
                };
                FavoritePayMethodChanged += handler;
            }
            
            // Only the cache is read here, so the choice of dialog does not wait on the server.
            var payMethodModels = await GetPayMethodModelsOfflineAsync();

            var payMethodsVm = CreatePayMethodsViewModel(initType);

            // With cached methods the list dialog opens; with none the user goes straight to
            // registration, and the list view model is passed along as its parent.
            if (payMethodModels.Any())
            {
                await _presenter.PresentDialogAsync(payMethodsVm, null);
            }
            else
            {
                var registerPayMethodVm = CreateRegisterPayMethodViewModel(payMethodsVm);
                await _presenter.PresentDialogAsync(registerPayMethodVm, null);
            }

            if (initType == PayMethodsViewModelInitType.DismissAfterSelectPayMethodAsync)
            {
                // Waiting only when the view model reports a changed favourite; otherwise the
                // event may never fire and the task would never complete.
                if (payMethodsVm.UserChangedFavouritePaymethod)
                {
                    // Resolves to GetFavoritePayMethodOffline as read when the event fired, so it
                    // reflects what was just written to the cache.
                    result = await tcs.Task;    
                }

                // Detaching the handler keeps later favourite changes from touching this call's
                // completion source.
                FavoritePayMethodChanged -= handler;
            }

            return result;
        }

        /// <summary>
        /// Deletes the stored PayMethods in the local Cache
        /// </summary>
        public async Task<bool> DeleteAllPayMethodsAsync()
        {
            // Overwrites the cached list with an empty one; the stored favourite is left alone and
            // no change event is raised.
            var success =
                await _db.SetValuesAsync<PayMethodDatabaseEntry>(PayMethodsDbKey, new List<PayMethodDatabaseEntry>());

            return success;
        }

        /// <summary>
        /// Deletes the current preferred PayMethod in the local Cache
        /// </summary>
        public async Task<bool> DeleteCurrentPreferredPayMethodAsync()
        {
            // An empty entry is written rather than removing the key, and the change event below
            // is raised whether or not the write succeeded.
            var success = await _db.SetValueAsync<PayMethodDatabaseEntry>(_preferredPayMethodDbKey, new PayMethodDatabaseEntry());
            
            FavoritePayMethodChanged?.Invoke(this, EventArgs.Empty);
            
            return success;
        }

        /// <summary>
        /// Deactivates the given PayMethod and refreshes the local Cache
        /// </summary>
        public async Task<bool> DeletePayMethodAsync(PayMethodModel payMethodToDelete)
        {
            // The ticketing service is resolved through the ITicketingServiceApp registration and
            // used only if it also implements ITicketingService; if it does not, or no method is
            // given, the result is false.
            if (_coreApp.GetService<ITicketingServiceApp>() is ITicketingService shoppingService &&
                payMethodToDelete != null)
            {
                // A method without a web API object is sent with an empty Id.
                var deletePayMethodResult = await shoppingService.DeactivatePayMethod(
                    new PayMethod
                    {
                        Id = payMethodToDelete.WebApiPayMethod?.Ident ?? String.Empty
                    }, null);

                // ReferenceNotFound is treated like success: the server no longer knows the
                // method, so the local cleanup below still applies.
                if (deletePayMethodResult.Success ||
                    deletePayMethodResult.SpecificError == ExpirePayMethodError.ReferenceNotFound)
                {
                    // Refreshes the cached list from the server so the removed method drops out of
                    // it.
                    await GetPayMethodModelsAsync();

                    // Only when the deleted method was the active favourite is the stored
                    // favourite cleared and then replaced with the first server method available
                    // on this device; both steps raise FavoritePayMethodChanged.
                    if (payMethodToDelete.IsActivatedPayment)
                    {
                        await DeleteCurrentPreferredPayMethodAsync();
                        await SetFavoritePayMethodAsync((IPayMethod)null);
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Raised after the stored favourite is written or cleared, including when no new favourite
        /// could be chosen.
        /// </summary>
        public event EventHandler FavoritePayMethodChanged;

        private async Task<PayMethodModel> ConvertPayMethod(VasWebApiPayMethod payMethodWebApi)
        {
            PayMethodModel payMethod;

            // Prepaid cards need a second server call for their balance; if it fails the model is
            // still built, just without amount and currency.
            if (payMethodWebApi.ChargeCardType == ChargeCardTypeEnum.PrepaidCard)
            {
                var prepaidCreditQueryRequest = new PrepaidCreditQueryRequest() { PayMethodId = payMethodWebApi.Ident };
                var prepaidCreditQueryResponse = await _vasWebApi.LogPayPrepaidCreditQuery(prepaidCreditQueryRequest);

                decimal? amount = null;
                string currency = null;

                if (prepaidCreditQueryResponse.Success && prepaidCreditQueryResponse.Content != null)
                {
                    amount = prepaidCreditQueryResponse.Content.Credit;
                    currency = prepaidCreditQueryResponse.Content.Currency;
                }
               
                payMethod = CreatePayMethodModel(payMethodWebApi, amount, currency);
            }
            else
            {
                payMethod = CreatePayMethodModel(payMethodWebApi);
            }

            // The converted method is always marked as the active favourite, because callers only
            // use it for the stored favourite.
            payMethod.IsActivatedPayment = true;
            payMethod.ColorBackground = CommonColor.PayMethodActiveBackground;
            payMethod.ColorForeground = CommonColor.PayMethodActiveContent;
            payMethod.ColorForegroundSecondary = CommonColor.PayMethodActiveContentSecondary;

            return payMethod;
        }

        /// <summary>
        /// Get a favorite PayMethodModel. Stored defaultPayMethod in local DB can be outdated.
        /// It checks the current PayMethodExt for the preferred PayMethodExt. If available it is taken and returned.
        /// If not, the whole PayMethodExt list is checked by preferred PayMethodExt ID.
        /// If this is also not available in the list anymore, the first one is detected as the new preferred PayMethodExt. 
        /// </summary>
        public async Task<PayMethodModel> GetFavoritePayMethodAsync()
        {
            // Without a logged-in session token nothing is read or requested, and the result is
            // null.
            if (_vasWebApi?.Session?.LoginData?.Token == null)
            {
                return null;
            }

          
            // The stored favourite may be outdated; it only picks which server entry to look for.
            var preferredPaymentDbEntry = await _db.GetObsoleteValueAsync<PayMethodModel>(_preferredPayMethodDbKey) ??
                                     (await _db.GetValueAsync<PayMethodDatabaseEntry>(_preferredPayMethodDbKey))
                                     ?.ToPayMethod();

            // The server list is fetched before branching so every case below can use it.
            var payMethodsRequest = await _vasWebApi.GetPayMethods();

            // A stored favourite with a web API object is checked against the server by
            // ExternalReferenceNumber; the list is not filtered for this match.
            if (preferredPaymentDbEntry?.WebApiPayMethod != null)
            {
                
                // If the server request fails, the stored favourite is returned as is, even if it
                // is no longer valid on the server.
                if (payMethodsRequest.Success)
                {
                    if (payMethodsRequest.Content.Any())
                    {
                        var webServicePayMethod = payMethodsRequest.Content.FirstOrDefault(p => p.ExternalReferenceNumber ==
                                                                                                preferredPaymentDbEntry.WebApiPayMethod.ExternalReferenceNumber);
                        // When the stored favourite is no longer on a non-empty server list,
                        // the first method visible on this device becomes the new favourite.
                        if (webServicePayMethod != null)
                        {
                            return await ConvertPayMethod(webServicePayMethod);
                        }

                        return (await SetFavoritePayMethodAsync((VasWebApiPayMethod)null)).Item2;
                    }
                    else
                    {
                        // An empty server list means the account has no methods, so both the
                        // cached list and the stored favourite are cleared and null is returned.
                        await DeleteAllPayMethodsAsync();
                        await DeleteCurrentPreferredPayMethodAsync();

                        return null;
                    }
                }
                else
                {
                    return preferredPaymentDbEntry;
                }
            }
            else if (payMethodsRequest.Success)
            {
                // No stored favourite: the first method this device can use becomes the favourite.
                // For a server list [Apple Pay, Visa] on a device without Apple Pay, Visa is
                // chosen.
                var payMethods = FilterPayMethods(payMethodsRequest.Content);
                
                await SetFavoritePayMethodAsync(payMethods.FirstOrDefault());
                
                // The favourite is read back from the cache instead of taking the setter's result,
                // so what is returned is what was actually stored.
                preferredPaymentDbEntry = await _db.GetObsoleteValueAsync<PayMethodModel>(_preferredPayMethodDbKey) ??
                                          (await _db.GetValueAsync<PayMethodDatabaseEntry>(_preferredPayMethodDbKey))
                                          ?.ToPayMethod();

                return preferredPaymentDbEntry;
            }

            // Reached only when nothing was stored and the server request failed.
            return null;
        }

        public PayMethodModel GetFavoritePayMethodOffline()
        {
            // Synchronous twin of GetFavoritePayMethodOfflineAsync, used from the event handler in
            // CreateNewPayMethod, where awaiting is not possible.
            var preferredPaymentDbEntry = _db.GetObsoleteValue<PayMethodModel>(_preferredPayMethodDbKey) ??
                                          _db.GetValue<PayMethodDatabaseEntry>(_preferredPayMethodDbKey)
                                              ?.ToPayMethod();

            // The cached list is read only to confirm the stored favourite still appears in it.
            var payMethodsOfflineFallback = _db.GetObsoleteValues<PayMethodModel>(PayMethodsDbKey) ??
                                            _db.GetValues<PayMethodDatabaseEntry>(PayMethodsDbKey)
                                                ?.Select(pm => pm.ToPayMethod());

            // A stored favourite whose ExternalReferenceNumber is not in the cached list, or a
            // missing cached list, gives null.
            if (payMethodsOfflineFallback?.FirstOrDefault(p => p?.WebApiPayMethod?.ExternalReferenceNumber ==
                                                                  preferredPaymentDbEntry
                                                                      ?.WebApiPayMethod?.ExternalReferenceNumber) ==
                   null)
            {
                return null;
            }

            return preferredPaymentDbEntry;
        }

        public async Task<PayMethodModel> GetFavoritePayMethodOfflineAsync()
        {
            // Same rule as the synchronous version: the stored favourite is returned only if a
            // cached list entry has its ExternalReferenceNumber.
            var preferredPaymentDbEntry = await _db.GetObsoleteValueAsync<PayMethodModel>(_preferredPayMethodDbKey) ??
                                          (await _db.GetValueAsync<PayMethodDatabaseEntry>(_preferredPayMethodDbKey))
                                          ?.ToPayMethod();

            var payMethodsOfflineFallback = await _db.GetObsoleteValuesAsync<PayMethodModel>(PayMethodsDbKey) ??
                              (await _db.GetValuesAsync<PayMethodDatabaseEntry>(PayMethodsDbKey))
                              ?.Select(pm => pm.ToPayMethod());

            // If nothing is stored, the comparison is against null, so an entry without a
            // reference number matches and the null favourite is returned.
            return payMethodsOfflineFallback?.FirstOrDefault(p => p?.WebApiPayMethod?.ExternalReferenceNumber ==
                               preferredPaymentDbEntry?.WebApiPayMethod?.ExternalReferenceNumber) != null
                ? preferredPaymentDbEntry
                : null;
        }

        /// <summary>
        /// Check payment methods. Check if data can be synchronized with interface.
        /// It takes the current favorite PayMethodExt and places it at index 0.
        /// If the favorite PayMethodExt is not available it takes the first one and sets it as favorite 
        /// </summary>
        public async Task<(IEnumerable<PayMethodModel> payMethodModels, bool apiRequestSuccess)> GetPayMethodModelsAsync()
        {
            // Item1 is the list shown to the user, filtered for this device. Item2 is true only
            // when a non-empty server list differs from the cache as judged by ComparePayMethods;
            // it stays false when the request fails or returns nothing.
            var result = default((IEnumerable<PayMethodModel>, bool));
            LoadingPayMethodsInProgress = true;

            result.Item1 = new List<PayMethodModel>();
            result.Item2 = false;

            // The cache is read before the server call so the old list can be compared with, or
            // fall back for, the new one.
            var payMethodsOffline = await _db.GetObsoleteValuesAsync<PayMethodModel>(PayMethodsDbKey) ??
                                    (await _db.GetValuesAsync<PayMethodDatabaseEntry>(PayMethodsDbKey))
                                    ?.Select(pm => pm.ToPayMethod()).ToList();

            // Without the web API the result stays an empty list and false.
            if (_vasWebApi != null)
            {
                var payMethodsRequest = await _vasWebApi.GetPayMethods();

                if (payMethodsRequest.Success && payMethodsRequest.Content != null)
                {
                    var payMethods = payMethodsRequest.Content.ToList();

                    // First tries to keep the stored favourite if the server still lists it;
                    // failing that, the first method available on this device is stored as the new
                    // favourite.
                    var favoritePayMethod = await SetFavoritePayMethod(payMethods) ??
                                            (await SetFavoritePayMethodAsync((VasWebApiPayMethod)null)).Item2;

                    // The favourite is moved to the front. For server order [A, B, C] with
                    // favourite C the list becomes [C, A, B]. If the favourite is not in the list,
                    // IndexOf gives -1, Remove returns false and nothing is inserted.
                    if (favoritePayMethod?.WebApiPayMethod != null)
                    {
                        var peakedPayMethod = payMethods.FirstOrDefault(pm => pm.ExternalReferenceNumber == favoritePayMethod.WebApiPayMethod.ExternalReferenceNumber);
                        // Already at index 0 means nothing needs to move.
                        if (payMethods.IndexOf(peakedPayMethod) != 0)
                        {
                            var removed = payMethods.Remove(peakedPayMethod);

                            if (removed)
                            {
                                payMethods.Insert(0, favoritePayMethod.WebApiPayMethod);
                            }
                        }
                    }

                    var payMethodsList = new List<PayMethodModel>();

                    // Each prepaid card costs one extra balance request; a failed request leaves
                    // its amount and currency unset rather than dropping the card.
                    foreach (var payMethod in payMethods)
                    {
                        if (payMethod.ChargeCardType == ChargeCardTypeEnum.PrepaidCard)
                        {
                            var prepaidCreditQueryRequest =
                                new PrepaidCreditQueryRequest() { PayMethodId = payMethod.Ident };
                            var prepaidCreditQueryResponse =
                                await _vasWebApi.LogPayPrepaidCreditQuery(prepaidCreditQueryRequest);

                            decimal? amount = null;
                            string currency = null;

                            if (prepaidCreditQueryResponse.Success && prepaidCreditQueryResponse.Content != null)
                            {
                                amount = prepaidCreditQueryResponse.Content.Credit;
                                currency = prepaidCreditQueryResponse.Content.Currency;
                            }

                            payMethodsList.Add(CreatePayMethodModel(payMethod, amount, currency));
                        }
                        else
                        {
                            payMethodsList.Add(CreatePayMethodModel(payMethod));
                        }
                    }
                    
                    // The whole server list is cached, including methods this device cannot use;
                    // filtering happens when lists are returned.
                    await _db.SetValuesAsync<PayMethodDatabaseEntry>(PayMethodsDbKey,
                        payMethodsList.Select(pm => PayMethodDatabaseEntry.FromPayMethod(pm)));

                    // Marks the favourite as active and colours it, matching by Ident; every other
                    // entry gets the inactive colours.
                    ColorPayMethods(payMethodsList, favoritePayMethod);

                    // An empty server list yields the cache as read before the refresh, filtered,
                    // while the cache itself has just been overwritten with the empty list.
                    if (payMethodsList.Count == 0)
                    {
                        result.Item1 = payMethodsOffline;
                        result.Item1 = FilterPayMethods(result.Item1);
                    }
                    else
                    {
                        result.Item1 = payMethodsList;
                        result.Item1 = FilterPayMethods(result.Item1);
                        // The comparison uses the unfiltered server list, so methods hidden on
                        // this device still count as changes.
                        result.Item2 = ComparePayMethods(payMethodsOffline, payMethodsList);
                    }
                }
                else
                {
                    // Reached when the request failed or returned no content.
                    var favoritePayMethod = await GetFavoritePayMethodOfflineAsync();
                    if (favoritePayMethod?.WebApiPayMethod != null)
                    {
                        payMethodsOffline.Remove(favoritePayMethod);
                        payMethodsOffline.Insert(0, favoritePayMethod);
                    }

                    // The returned list comes from a fresh cache read, filtered for this device.
                    result.Item1 = await _db.GetObsoleteValuesAsync<PayMethodModel>(PayMethodsDbKey) ??
                                   (await _db.GetValuesAsync<PayMethodDatabaseEntry>(PayMethodsDbKey))
                                   ?.Select(pm => pm.ToPayMethod()).ToList();

                    result.Item1 = FilterPayMethods(result.Item1);
                }
            }

            // Cleared before returning so the flag never stays set after a normal return.
            LoadingPayMethodsInProgress = false;
            return result;
        }

        public async Task<IEnumerable<PayMethodModel>> GetPayMethodModelsOfflineAsync()
        {
            var payMethodsOffline = await _db.GetObsoleteValuesAsync<PayMethodModel>(PayMethodsDbKey) ??
                                    (await _db.GetValuesAsync<PayMethodDatabaseEntry>(PayMethodsDbKey))
                                    ?.Select(pm => pm.ToPayMethod()).ToList();

            // Read before the list is filtered, so a favourite this device cannot use is still
            // looked up.
            var favoritePayMethod = await GetFavoritePayMethodOfflineAsync();
            
            // An empty or missing cache skips all reordering; a missing cache comes back as an
            // empty list.
            if (payMethodsOffline?.Count > 0)
            {
                payMethodsOffline = FilterPayMethods(payMethodsOffline).ToList();
                // For a prepaid favourite the list's own entry, found by Ident, is used instead,
                // so its cached balance is kept, and it is marked active.
                if (favoritePayMethod?.Type == ChargeCardTypeEnum.PrepaidCard)
                {
                    favoritePayMethod = payMethodsOffline?.FirstOrDefault(pm => pm.WebApiPayMethod.Ident == favoritePayMethod.WebApiPayMethod.Ident);
                    if (favoritePayMethod != null)
                    {
                        favoritePayMethod.IsActivatedPayment = true;
                    }
                }
                // Colouring runs before reordering, so the entry moved to the front already has
                // the active colours.
                ColorPayMethods(payMethodsOffline, favoritePayMethod);

                // The favourite is matched by ExternalReferenceNumber, removed from its place and
                // inserted at the front. For [A, B, C] with favourite B the result is [B, A, C];
                // if no entry matches, Remove fails and the list keeps its order.
                if (favoritePayMethod?.WebApiPayMethod != null)
                {
                    var peakedPayMethod =
                        payMethodsOffline?.FirstOrDefault(pm =>
                            pm.WebApiPayMethod?.ExternalReferenceNumber ==
                            favoritePayMethod.WebApiPayMethod?.ExternalReferenceNumber);
                    
                    var removed = payMethodsOffline.Remove(peakedPayMethod);

                    if (removed)
                    {
                        payMethodsOffline.Insert(0, favoritePayMethod);
                    }
                }
            }

            // Never returns null, so callers can use Any directly, as CreateNewPayMethod does.
            return payMethodsOffline ?? new List<PayMethodModel>();
        }

        private void ColorPayMethods(List<PayMethodModel> payMethods, PayMethodModel favouritePayMethod)
        {
            if (payMethods != null)
            {
                foreach (var payMethod in payMethods)
                {
                    // An entry is the favourite only when both sides have a web API object with
                    // the same Ident; with no favourite every entry is inactive.
                    var isFavorite = payMethod?.WebApiPayMethod != null && favouritePayMethod?.WebApiPayMethod != null &&
                                     payMethod.WebApiPayMethod.Ident == favouritePayMethod.WebApiPayMethod.Ident;

                    // Both the flag and the three colours are set on every entry, so colours left
                    // over from an earlier favourite are overwritten.
                    payMethod.IsActivatedPayment = isFavorite;
                    payMethod.ColorBackground = isFavorite
                        ? CommonColor.PayMethodActiveBackground
                        : CommonColor.PayMethodInactiveBackground;

                    payMethod.ColorForeground = isFavorite
                        ? CommonColor.PayMethodActiveContent
                        : CommonColor.PayMethodInactiveContent;

                    payMethod.ColorForegroundSecondary = isFavorite
                        ? CommonColor.PayMethodActiveContentSecondary
                        : CommonColor.PayMethodInactiveContentSecondary;
                }
            }
        }

        /// <summary>
        /// Set favourite PayMethodExt ID in Cache.
        /// </summary>
        public async Task<(bool success, PayMethodModel favPaymethod)> SetFavoritePayMethodAsync(
            VasWebApiPayMethod webApiPayMethod = null)
        {
            VasWebApiPayMethod newFavoritePayMethod = webApiPayMethod;

            WebApiResponse<IEnumerable<VasWebApiPayMethod>, VasWebApiError> payMethodsRequest;
            
            // Without a given method the first server method usable on this device is chosen; if
            // the request failed, Content is null and so is the choice.
            if (newFavoritePayMethod == null)
            {
                payMethodsRequest = await _vasWebApi.GetPayMethods();
                
                // FilterPayMethods passes null through, so the null-conditional FirstOrDefault
                // gives null instead of throwing.
                newFavoritePayMethod = FilterPayMethods(payMethodsRequest?.Content)?.FirstOrDefault();
            }
            else
            {
                payMethodsRequest = await _vasWebApi.GetPayMethods();

                // A given method is matched again against the filtered server list by
                // ExternalReferenceNumber, so the stored copy carries the server's current data;
                // if it is missing or hidden on this device, the choice becomes null.
                if (payMethodsRequest.Success)
                {
                    newFavoritePayMethod = FilterPayMethods(payMethodsRequest?.Content)
                        ?.FirstOrDefault(p => p.ExternalReferenceNumber == newFavoritePayMethod.ExternalReferenceNumber);
                }
                else
                {
                    // When the server cannot be reached, the method passed in is stored unchecked.
                    newFavoritePayMethod = webApiPayMethod;
                }
            }

            return await SetFavoritePayMethodInternalAsync(payMethodsRequest, newFavoritePayMethod);
        }

        public async Task<(bool success, PayMethodModel favPaymethod)> SetFavoritePayMethodAsync(IPayMethod payMethod = null)
        {
            VasWebApiPayMethod newFavoritePayMethod = null;
            
            WebApiResponse<IEnumerable<VasWebApiPayMethod>, VasWebApiError> payMethodsRequest = null;
            
            // Same flow as the overload above, but a given method is matched by its Id against the
            // server Ident.
            if (payMethod == null)
            {
                payMethodsRequest = await _vasWebApi.GetPayMethods();
                
                newFavoritePayMethod = FilterPayMethods(payMethodsRequest?.Content)?.FirstOrDefault();
            }
            else
            {
                payMethodsRequest = await _vasWebApi.GetPayMethods();
                
                if (payMethodsRequest.Success)
                {
                    newFavoritePayMethod = FilterPayMethods(payMethodsRequest?.Content)
                        ?.FirstOrDefault(pm => pm.Ident == payMethod.Id);
                }
                else
                {
                    // Unlike the other overload, a failed request stores nothing; the internal
                    // step then only raises the event and returns false.
                    newFavoritePayMethod = null;
                }
            }

            return await SetFavoritePayMethodInternalAsync(payMethodsRequest, newFavoritePayMethod);
        }

        private async Task<(bool dataSaved, PayMethodModel)> SetFavoritePayMethodInternalAsync(
            WebApiResponse<IEnumerable<VasWebApiPayMethod>, VasWebApiError> payMethodsRequest,
            VasWebApiPayMethod newFavoritePayMethod = null)
        {
            // With a chosen method the favourite is written and the cached list rebuilt; without
            // one only the event is raised and (false, null) returned.
            if (newFavoritePayMethod != null)
            {
                PayMethodModel favoritePayMethod;

                // Prepaid favourites get their balance from one extra request; on failure the
                // amount and currency stay null.
                if (newFavoritePayMethod.ChargeCardType == ChargeCardTypeEnum.PrepaidCard)
                {
                    var prepaidCreditQueryRequest =
                        new PrepaidCreditQueryRequest() { PayMethodId = newFavoritePayMethod.Ident };
                    var prepaidCreditQueryResponse =
                        await _vasWebApi.LogPayPrepaidCreditQuery(prepaidCreditQueryRequest);

                    decimal? amount = null;
                    string currency = null;

                    if (prepaidCreditQueryResponse.Success && prepaidCreditQueryResponse.Content != null)
                    {
                        amount = prepaidCreditQueryResponse.Content.Credit;
                        currency = prepaidCreditQueryResponse.Content.Currency;
                    }

                    favoritePayMethod = CreatePayMethodModel(newFavoritePayMethod, amount, currency);
                }
                else
                {
                    favoritePayMethod = CreatePayMethodModel(newFavoritePayMethod);
                }

                // Stored already marked active with active colours, so offline readers can show it
                // without recolouring.
                favoritePayMethod.IsActivatedPayment = true;

                favoritePayMethod.ColorBackground = CommonColor.PayMethodActiveBackground;
                favoritePayMethod.ColorForeground = CommonColor.PayMethodActiveContent;
                favoritePayMethod.ColorForegroundSecondary = CommonColor.PayMethodActiveContentSecondary;
                // The tuple's success flag is this write's result; the later list write does not
                // change it.
                var dataSaved = await _db.SetValueAsync(_preferredPayMethodDbKey,
                    PayMethodDatabaseEntry.FromPayMethod(favoritePayMethod));

                var payMethods = new List<PayMethodModel>();

                var payMethodsAvailable = payMethodsRequest?.Content != null && payMethodsRequest.Content.Any();

                if (payMethodsAvailable)
                {
                    // Models are built without prepaid balances and all inactive, so the cached
                    // list holds no balance until GetPayMethodModelsAsync refreshes it.
                    payMethods.AddRange(payMethodsRequest.Content.Select(p => CreatePayMethodModel(p)));
                }

                // The cached list is always replaced; if the response had no content, an empty
                // list is written.
                await _db.SetValuesAsync<PayMethodDatabaseEntry>(PayMethodsDbKey,
                    payMethods.Select(pm => PayMethodDatabaseEntry.FromPayMethod(pm)));
                
                // Raised after both writes, so handlers reading the cache see the new favourite.
                FavoritePayMethodChanged?.Invoke(this, EventArgs.Empty);
                
                // A failed write returns no model, so callers never get a favourite that is not
                // stored.
                return (dataSaved, dataSaved ? favoritePayMethod : null);
            }
            else
            {
                // Raised even when no favourite could be chosen, so listeners waiting on a change
                // are still released.
                FavoritePayMethodChanged?.Invoke(this, EventArgs.Empty);
                
                return (false, null);
            }
        }

        public string ConvertPayMethodTypeToText(PayMethodType type)
        {
            // Several card types share one text; for example Mastercard, Visa and Amex all show
            // the credit card text.
            switch (type)
            {
                case PayMethodType.Mastercard:
                case PayMethodType.Visa:
                case PayMethodType.CreditCard:
                case PayMethodType.ChargeCard:
                case PayMethodType.Amex:
                    return GetResString(Module.Ticketing.Text.CREDIT_CARD);
                case PayMethodType.SEPA:
                    return GetResString(Module.Ticketing.Text.SEPA);
                case PayMethodType.Paypal:
                case PayMethodType.PayPalExpress:
                    return GetResString(Module.Ticketing.Text.PAYPAL);
                case PayMethodType.MobilePhone:
                    return GetResString(Module.Ticketing.Text.MOBILE_NETWORK_OPERATOR_BILLING);
                case PayMethodType.Applepay:
                    return GetResString(Module.Ticketing.Text.APPLEPAY);
                case PayMethodType.Googlepay:
                    return GetResString(Module.Ticketing.Text.GOOGLEPAY);
                case PayMethodType.AmazonPay:
                    return GetResString(Module.Ticketing.Text.AMAZONPAY);
                case PayMethodType.PayDirect:
                case PayMethodType.ChargeCardPayDirect:
                    return GetResString(Module.Ticketing.Text.PAYDIRECT);
                case PayMethodType.Account:
                    return GetResString(Module.Ticketing.Text.INVOICING);
                case PayMethodType.PrepaidCard:
                    return GetResString(Module.Ticketing.Text.PREPAID);
                case PayMethodType.RegisterMastercard:
                case PayMethodType.RegisterVisa:
                case PayMethodType.RegisterAmex:
                case PayMethodType.RegisterCreditCard:
                    return GetResString(Module.Ticketing.Text.NEW_PAYMETHOD);
                case PayMethodType.ExternalCreditCard:
                    return GetResString(Module.Ticketing.Text.CREDIT_CARD);
                case PayMethodType.ExternalSEPA:
                    return GetResString(Module.Ticketing.Text.SEPA);
                case PayMethodType.Klarna:
                    return GetResString(Module.Ticketing.Text.KLARNA);
                // Any type without its own case throws rather than returning an empty label.
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        /// <summary>
        /// Static, so registration code can map its own enum without an instance.
        /// </summary>
        public static PayMethodType ConvertRegisterPayMethodType(RegisterPayMethodType type)
        {
            switch (type)
            {
                case RegisterPayMethodType.CreditCard:
                    return PayMethodType.CreditCard;
                case RegisterPayMethodType.ApplePay:
                    return PayMethodType.Applepay;
                case RegisterPayMethodType.GooglePay:
                    return PayMethodType.Googlepay;
                case RegisterPayMethodType.PayPal:
                    return PayMethodType.Paypal;
                case RegisterPayMethodType.Sepa:
                    return PayMethodType.SEPA;
                case RegisterPayMethodType.Prepaid:
                    return PayMethodType.PrepaidCard;
                // CreditCardOrDebit maps to RegisterCreditCard, which ConvertPayMethodTypeToText
                // shows as the new pay method text, not the credit card text.
                case RegisterPayMethodType.CreditCardOrDebit:
                    return PayMethodType.RegisterCreditCard;
                case RegisterPayMethodType.ExternalSepa:
                    return PayMethodType.ExternalSEPA;
                case RegisterPayMethodType.ExternalCreditCard:
                    return PayMethodType.ExternalCreditCard;
                case RegisterPayMethodType.AmazonPay:
                    return PayMethodType.AmazonPay;
                case RegisterPayMethodType.Klarna:
                    return PayMethodType.Klarna;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        private string GetResString(ITextResource resEnum)
        {
            // Texts come from the resources cache, so their language follows that service.
            return _resourcesCacheService.GetResString(resEnum);
        }

        private bool ComparePayMethods(IReadOnlyCollection<PayMethodModel> payMethodsOffline,
            IReadOnlyCollection<PayMethodModel> payMethodsWebApi)
        {
            // A count mismatch, including a missing cache, counts as a change at once.
            if (payMethodsWebApi.Count != payMethodsOffline?.Count)
            {
                return true;
            }

            // With equal counts, each cached method must exist on the server by
            // ExternalReferenceNumber; for prepaid cards the subtitle and balance must also match.
            foreach (var payMethod in payMethodsOffline)
            {
                if (payMethodsWebApi.FirstOrDefault(pm =>
                    pm.WebApiPayMethod.ExternalReferenceNumber ==
                    payMethod.WebApiPayMethod.ExternalReferenceNumber) == null)
                {
                    return true;
                }

                // The prepaid partner is looked up by Ident among server prepaid entries; if none
                // is found, no balance check is made.
                if (payMethod.Type == ChargeCardTypeEnum.PrepaidCard)
                {
                    var webServicePayMethodSite = payMethodsWebApi.FirstOrDefault(pm =>
                                                      pm.Type == ChargeCardTypeEnum.PrepaidCard &&
                                                      pm.WebApiPayMethod.Ident ==
                                                      payMethod.WebApiPayMethod.Ident);

                    if (webServicePayMethodSite != null)
                    {
                        // The subtitle carries the formatted balance, so an exact ordinal
                        // comparison catches any change in text.
                        if (!String.Equals(payMethod.SubTitle, webServicePayMethodSite.SubTitle, StringComparison.Ordinal))
                        {
                            return true;
                        }

                        // Example: cached balance 10.00 against server balance 7.50 counts as a
                        // change, and the caller gets true.
                        if (payMethod.PrepaidAmount != webServicePayMethodSite.PrepaidAmount)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        private PayMethodModel CreatePayMethodModel(VasWebApiPayMethod payMethod,
            decimal? prepaidAmount = null, string prepaidCurrency = null)
        {
            // A missing card type becomes Unknown, so the comparisons below never see null.
            var type = payMethod.ChargeCardType ?? ChargeCardTypeEnum.Unknown;
            var title = payMethod.Holder;
            var subTitle = payMethod.Info;

            // A prepaid subtitle is replaced only when both amount and currency are known. With an
            // amount of 12.5 and currency EUR it becomes the prepaid text, then ": 12.5 EUR", with
            // the amount formatted in the current culture.
            if (type == ChargeCardTypeEnum.PrepaidCard && prepaidAmount.HasValue && prepaidCurrency != null)
            {
                subTitle = GetResString(Module.Ticketing.Text.PREPAID) + ": " + prepaidAmount + " " +
                           prepaidCurrency;
            }
            else if (type == ChargeCardTypeEnum.Applepay || type == ChargeCardTypeEnum.Googlepay)
            {
                // Wallet methods show the wallet's name as title with an empty subtitle, whatever
                // the server sends as holder and info.
                title = GetResString(PaymentChargeCardTypeConverter.ConvertToText(payMethod));
                subTitle = "";
            }

            // Only card types get the casing rule below; other types keep the title as given.
            if (type == ChargeCardTypeEnum.VisaCard || type == ChargeCardTypeEnum.MasterCard ||
                type == ChargeCardTypeEnum.AmexCard ||
                type == ChargeCardTypeEnum.CreditCard)
            {
                // Spaces are removed only for the all-uppercase test; the title itself keeps them.
                var convertedTitle = title.Replace(" ", "");
                if (convertedTitle.All(i => char.IsUpper(i)))
                {
                    // An all-uppercase holder such as "CARD HOLDER" becomes "Card Holder". A title
                    // with a digit or lowercase letter fails the test and is kept as is, because
                    // char.IsUpper is false for digits.
                    var ti = new CultureInfo("de-DE", false).TextInfo;
                    title = ti.ToTitleCase(title.ToLowerInvariant());
                }
            }

            // Built inactive; callers that need an active favourite set the flag and colours
            // afterwards.
            var payMethodModel =
                new PayMethodModel(type, payMethod.PayMethodMode, title, subTitle,
                    payMethod.ExternalReferenceNumber)
                {
                    IsActivatedPayment = false,
                    PrepaidCurrency = prepaidCurrency,
                    PrepaidAmount = prepaidAmount,
                    WebApiPayMethod = payMethod
                };

            return payMethodModel;
        }

        private IEnumerable<PayMethodModel> FilterPayMethods(IEnumerable<PayMethodModel> payMethods)
        {
            // Each test adds a lazy Where, so the filter runs when the result is enumerated. A
            // null input stays null.
            if (_systemInfoHelper.IsApplePayAvailable() == false)
            {
                payMethods = payMethods?.Where(pm => pm.Type != ChargeCardTypeEnum.Applepay);
            }

            if (_systemInfoHelper.IsGooglePayAvailable() == false)
            {
                payMethods = payMethods?.Where(pm => pm.Type != ChargeCardTypeEnum.Googlepay);
            }

            // Same device checks as the web API overload below, applied to the model's Type
            // instead of ChargeCardType.
            return payMethods;
        }

        private IEnumerable<VasWebApiPayMethod> FilterPayMethods(IEnumerable<VasWebApiPayMethod> payMethods)
        {
            if (_systemInfoHelper.IsApplePayAvailable() == false)
            {
                payMethods = payMethods?.Where(pm => pm.ChargeCardType != ChargeCardTypeEnum.Applepay);
            }

            if (_systemInfoHelper.IsGooglePayAvailable() == false)
            {
                payMethods = payMethods?.Where(pm => pm.ChargeCardType != ChargeCardTypeEnum.Googlepay);
            }

            return payMethods;
        }

        private async Task<PayMethodModel> SetFavoritePayMethod(List<VasWebApiPayMethod> payMethods)
        {
            PayMethodModel resultPayMethod = null;

            // Private helper for GetPayMethodModelsAsync: it returns the stored favourite in its
            // current server form, or null.
            var preferredPaymentDbEntry = await _db.GetObsoleteValueAsync<PayMethodModel>(_preferredPayMethodDbKey) ??
                                     (await _db.GetValueAsync<PayMethodDatabaseEntry>(_preferredPayMethodDbKey))
                                     ?.ToPayMethod();

            // Matching is by ExternalReferenceNumber only; with nothing stored, only a server
            // entry without a reference number can match.
            var webServicePayMethod =
                payMethods.FirstOrDefault(p =>
                    p.ExternalReferenceNumber == preferredPaymentDbEntry?.WebApiPayMethod?.ExternalReferenceNumber);

            // Null tells the caller to choose a new favourite; nothing is written here.
            if (webServicePayMethod != null)
            {
                resultPayMethod =
                    await ConvertPayMethod(webServicePayMethod);
            }

            return resultPayMethod;
        }
    }
}
