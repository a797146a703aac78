/*
 * Runs a purchase behind guard checks and reports each checked outcome as a PurchaseResult. A
 * purchase is refused while the blockade window after DuplexPurchaseHelper.LastTimeBought has not
 * yet passed in server time. Otherwise connectivity is checked, and a bad connection is tolerated
 * only when the caller opts in. When a cart or single product is present, IPurchaseServiceHelper
 * does the actual purchase and its result is copied through unchanged.
 */
using System.Threading.Tasks;
using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.PurchaseLogic.Models;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;

namespace Ralranor.App.Common.PurchaseLogic
{
    public class PurchaseService : IPurchaseService
    {
        private readonly ICoreApp _coreApp;
        private readonly IConnectivityChecker _connectivityChecker;
        private readonly ITimeService _timeService;
        private readonly DuplexPurchaseHelper _duplexPurchaseHelper;
        private readonly IPurchaseServiceHelper _purchaseHelper;

        public PurchaseService(ICoreApp coreApp,
            IConnectivityChecker connectivityChecker,
            ITimeService timeService,
            DuplexPurchaseHelper duplexPurchaseHelper)
        {
            _coreApp = coreApp;
            _timeService = timeService;
            _connectivityChecker = connectivityChecker;
            _duplexPurchaseHelper = duplexPurchaseHelper;
            // The helper is resolved from the core app's services, so it must be registered before
            // this service is constructed.
            _purchaseHelper = coreApp.GetService<IPurchaseServiceHelper>();
        }

        public async Task<PurchaseResult> Purchase(PurchaseParameters parameters)
        {
            var errorText = "";
            Order orderResult = null;
            var hasError = false;
            var error = PurchaseError.NoError;

            // Example: LastTimeBought at 12:00:00 with a 10-second blockade gives 12:00:10, so any
            // earlier server time is rejected; the comparison is strict, so at exactly 12:00:10
            // the purchase proceeds. LastTimeBought is not updated here.
            if (_duplexPurchaseHelper.LastTimeBought.AddSeconds(_duplexPurchaseHelper.DuplexPurchaseBlockadeTimerInSeconds) > _timeService.CurrentServerTime)
            {
                _coreApp.AppLog.Error("PurchaseService: double purchase in specified span");
                hasError = true;
                error = PurchaseError.DoubleTicketPurchaseInSpecifiedSpan;
            }
            else
            {
                var internetConnection = await _connectivityChecker.CheckConnectionAsync();
                // && binds tighter than ||, so NoError is always accepted and
                // BadInternetConnection only with IgnoreBadInternetConnection; anything else falls
                // to the else branch.
                if (parameters.IgnoreBadInternetConnection && internetConnection == ConnectivityError.BadInternetConnection ||
                    internetConnection == ConnectivityError.NoError)
                {
                    // Either a shopping cart or a product item is enough; if both are null, the
                    // purchase is reported as UnknownError with empty text.
                    if (parameters.ShoppingCart != null || parameters.ProductItem != null)
                    {
                        var purchaseResult = await _purchaseHelper.DoPurchase(parameters);

                        hasError = purchaseResult.HasError;
                        error = purchaseResult.Error;
                        errorText = purchaseResult.ErrorText;
                        orderResult = purchaseResult.Order;
                    }
                    else
                    {
                        _coreApp.AppLog.Error("PurchaseService: ShoppingCart and ProductItem null");
                        hasError = true;
                        error = PurchaseError.UnknownError;
                    }
                }
                else
                {
                    _coreApp.AppLog.Error("PurchaseService: non or bad internet connection");
                    hasError = true;
                    // Only BadInternetConnection keeps its own code; every other rejected
                    // connectivity result is reported as NoInternetConnection.
                    error = internetConnection == ConnectivityError.BadInternetConnection ? PurchaseError.BadInternetConnection : PurchaseError.NoInternetConnection;
                }
            }

            return new PurchaseResult()
            {
                HasError = hasError,
                Error = error,
                ErrorText = errorText,
                Order = orderResult
            };
        }
    }
}
