/*
 * Dordalio-specific steps for the base check-in/check-out service. Login is handed to
 * DordalioCiboLoginService, and its duration is logged. A check-in reservation is made through a
 * purchase command flagged as a reservation. Cancellation goes to the ticketing API by order
 * number. A successful reservation writes the order number back into the check-in data, and
 * DoCancelReservation needs that number later to cancel.
 */
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.PurchaseLogic;
using Ralranor.App.Common.Tickets;
using Ralranor.App.Core;
using Ralranor.App.Core.Logging;
using Ralranor.App.Module.Ticketing.Contracts;
using Ralranor.App.Module.Ticketing.Contracts.Purchase;
using Ralranor.App.PeldaVia.Models;
using Ralranor.App.PeldaVia.Services;
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Ralranor.App.Core.Architecture;

namespace Ralranor.App.Dordalio.Services
{
    public class DordalioCiboService : BaseRalranorCiboService
    {
        private readonly ITicketingService _ticketingApi;

        public DordalioCiboService() : base()
        {
            // Resolved once in the constructor and used only by DoCancelReservation.
            _ticketingApi = CoreApp.Resolve<ITicketingService>();
        }

        protected override async Task<RalranorCiboServiceResult<T>> DoLogin<T>(T data)
        {
            // Times only the delegated login; the milliseconds go to the verbose log.
            var sw = Stopwatch.StartNew();
            var result = await CoreApp.Resolve<DordalioCiboLoginService>().DoLogin(data).ConfigureAwait(continueOnCapturedContext: false);
            sw.Stop();
            Log.Verbose($"Login duration {sw.ElapsedMilliseconds}");
            return result;
        }

        /// <summary>
        /// Returns an error result when the data has no product item or the purchase ends in error.
        /// Otherwise it returns the same check-in data object with OrderNumber filled from the
        /// purchase order.
        /// </summary>
        protected override async Task<RalranorCiboServiceResult<CiboCheckInData>> DoReservation(CiboCheckInData checkInData, Core.Contracts.ICommand command)
        {
            PurchaseResult productItemResult = null;

            if (checkInData.ProductItem != null)
            {
                string checkInInProgress = CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CHECKIN_IN_PROGESS);

                var purchaseCommand = CoreApp.Resolve<IPurchaseCommand>();
                purchaseCommand.Setup(checkInData.ProductItem, checkInData.PayMethod, false, isReservation: true,
                    command: command, alternateCommandText: checkInInProgress);
                var sw = Stopwatch.StartNew();
                await purchaseCommand.Execute().ConfigureAwait(continueOnCapturedContext: false);
                sw.Stop();
                Log.Verbose($"Reservation duration {sw.ElapsedMilliseconds}");
                // When the first attempt fails only because the reservation expiry lies in the
                // past, the purchase is repeated once with its first flag set to true; any other
                // error, or a second failure, falls through to the error result.
                if (purchaseCommand.PurchaseResult.HasError && purchaseCommand.PurchaseResult.Error == PurchaseError.RESERVATION_EXPIRATION_IN_PAST)
                {
                    // The retry uses a freshly resolved command instead of running the finished
                    // one again.
                    purchaseCommand = CoreApp.Resolve<IPurchaseCommand>();
                    purchaseCommand.Setup(checkInData.ProductItem, checkInData.PayMethod, true, isReservation: true,
                        command: command, alternateCommandText: checkInInProgress);

                    await purchaseCommand.Execute().ConfigureAwait(continueOnCapturedContext: false);
                }

                // After a retry this holds the second attempt's result, so the first error is
                // replaced.
                productItemResult = purchaseCommand.PurchaseResult;
            }

            // Null here means there was no product item to reserve.
            if (productItemResult == null || productItemResult.HasError)
            {
                return RalranorCiboServiceResult<CiboCheckInData>.CreateRalranorError();

            }

            // Stored on the check-in data so that DoCancelReservation can find this order later.
            checkInData.OrderNumber = productItemResult.Order.OrderNumber;
            return RalranorCiboServiceResult<CiboCheckInData>.CreateSuccess(checkInData);

        }

        protected async override Task<bool> DoCancelReservation(CiboCheckInData checkInData, string cancellationReason)
        {
            // The pattern also matches a nullable long. Null, zero or negative order numbers mean
            // there is no reservation, and false is returned without an API call.
            if (checkInData.OrderNumber is long orderNumber && orderNumber > 0)
            {
                var request = new CancelReservationRequest() { OrderNumber = orderNumber, CancellationReason = cancellationReason };
                var response = await _ticketingApi.CancelReservationOrder(request).ConfigureAwait(continueOnCapturedContext: false);

                return response.Success;
            }

            return false;
        }

        /// <summary>
        /// Supplies the localized message for the base class's unknown-error result.
        /// </summary>
        protected override RalranorCiboError UnknownError()
        {
            return new RalranorCiboError(CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_UNKNOWN_ERROR));
        }
    }
}
