/*
 * Runs check-in and check-out against the PeldaVia service, with app-side steps around them.
 * CheckIn chains login, permission requests, product item creation, reservation and the PeldaVia
 * check-in, and each step runs only if the previous result succeeded. It then waits for the
 * delegate's success or failure event and cancels the reservation on failure. CheckOut logs in and
 * starts the PeldaVia check-out without waiting for its outcome. Subclasses supply login,
 * reservation, cancellation and the fallback error, which both public calls return when their
 * guards refuse to start.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;

using Ralranor.App.Core;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Logging;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.PeldaVia.Models;
using Ralranor.App.PeldaVia.Contracts;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.Services;
using Ralranor.App.Module.VasWebApi.Models.Shop;
using Ralranor.App.PeldaVia.Models.EventArguments;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;
using static Ralranor.App.Module.Ticketing.Text;

namespace Ralranor.App.PeldaVia.Services
{
    public abstract class BaseRalranorCiboService : IRalranorCiboService 
    {
        /// <summary>
        /// Passed as the limit both to the wait for the check-in events and to the wait on
        /// CancelCheckInCallback; 60000 ms is 60 s.
        /// </summary>
        public const int TimeoutInMs = 60000;


        readonly ICommonProductService _productService;
        readonly IPermissionHelper _permissionHelper;
        /// <summary>
        /// While one of these flags is set, a second CheckIn or CheckOut call skips all work and
        /// returns the fallback error; each flag is cleared in a finally block.
        /// </summary>
        bool _isDoingCheckIn;
        bool _isDoingCheckOut;

        protected IPeldaViaService PeldaViaService { get; }

        public BaseRalranorCiboService()
        {
            // All three dependencies are resolved once, here, so registrations made after
            // construction are not picked up.
            PeldaViaService = CoreApp.Resolve<IPeldaViaService>();
            _productService = CoreApp.Resolve<ICommonProductService>();
            _permissionHelper = CoreApp.Resolve<IPermissionHelper>();
        }

        protected abstract Task<RalranorCiboServiceResult<CiboCheckInData>> DoReservation(CiboCheckInData checkInData, ICommand command);

        /// <summary>
        /// CheckIn calls this with the failure message when the PeldaVia check-in reports an error,
        /// to undo DoReservation; the bool it returns is ignored there.
        /// </summary>
        protected abstract Task<bool> DoCancelReservation(CiboCheckInData checkInData, string cancellationReason);

        protected abstract Task<RalranorCiboServiceResult<T>> DoLogin<T>(T data);

        protected abstract RalranorCiboError UnknownError();
        
        public async Task<RalranorCiboServiceResult<CiboCheckInData>> CheckIn(CiboCheckInData checkInData, ICommand command)
        {
            RalranorCiboServiceResult<CiboCheckInData> result = null;

            // The call goes ahead only when no check-in is running, PeldaVia is not already
            // checked in, and the data is present and consistent. Otherwise result stays null and
            // the fallback error is returned.
            if (!_isDoingCheckIn && !PeldaViaService.IsCheckedIn && checkInData != null && checkInData.CheckConsistency())
            {
                _isDoingCheckIn = true;
                try
                {

                Stopwatch sw = Stopwatch.StartNew();

                var errorCheckInTcs = new TaskCompletionSource<EventArgs>();
                var checkInTcs = new TaskCompletionSource<EventArgs>();

                result = await DoLogin(checkInData);

                // The outcome of the phone permission request is not checked. A denied location
                // permission replaces the current result, even a failed login result, with the
                // location error.
                await _permissionHelper.GrantPermission(Permission.Callphone);
                var confirmationResult = await _permissionHelper.GrantPermission(Permission.Location);
                if (!confirmationResult.PermissionGranted)
                {
                    result = RalranorCiboServiceResult<CiboCheckInData>.CreateRalranorError(new RalranorCiboError(CoreApp.Resolve<IAppContext>().GetResString(NO_ACCESS_TO_LOCATION)), null);
                }

                if (result.Success) 
                {
                    // Create product item
                    Stopwatch swCreateCiboProductItem = Stopwatch.StartNew();
                    result = await CreateCiboProductItem(checkInData);
                    swCreateCiboProductItem.Stop();
                    Log.Verbose($"CreateCiboProductItem duration {swCreateCiboProductItem.ElapsedMilliseconds}");
                }

                if (result.Success)
                {
                    // Create reservation
                    result = await DoReservation(checkInData, command);
                }

                if (result.Success) 
                { 
                    EventArgs checkInResult = null;

                    void okHandler(object sender, CiboDidCheckInArgs e) => checkInTcs.TrySetResult(e);
                    void errorHandler(object sender, CiboErrorArgs e) => errorCheckInTcs.TrySetResult(e);

                    // The handlers are attached before PeldaViaService.CheckIn is called, so an
                    // event raised during that call still completes a source.
                    PeldaViaService.Delegate.OnDidCheckInEvent += okHandler;
                    PeldaViaService.Delegate.OnCheckInFailedEvent += errorHandler;

                    Stopwatch swEvletroCheckIn = Stopwatch.StartNew();
                    PeldaViaService.CheckIn(checkInData);
                    try
                    {
                        checkInResult = await (new List<Task<EventArgs>>() {checkInTcs.Task, errorCheckInTcs.Task}).TimeoutAfter(TimeoutInMs);
                    }
                    catch (Exception)
                    {
                        // If the wait throws, both sources are cancelled so a late event can no
                        // longer complete them, and PeldaVia is asked to cancel the check-in. A
                        // CiboError returned from that cancel call becomes the result.
                        errorCheckInTcs.TrySetCanceled();
                        checkInTcs.TrySetCanceled();
                        try
                        {
                            var timeoutError = await PeldaViaService.CancelCheckInCallback().WaitAndCancelIfLongerThan(TimeoutInMs);
                            if (timeoutError != null)
                            {
                                var err = timeoutError;
                                result = RalranorCiboServiceResult<CiboCheckInData>.CreateCiboError(err, null);
                            }
                        }
                        catch (Exception)
                        {
                            // Any exception while cancelling produces a CiboError with code 4 and
                            // the CheckinOnProcess resource text.
                            result = RalranorCiboServiceResult<CiboCheckInData>.CreateCiboError(new CiboError(4, CoreApp.Resolve<IAppContext>().GetResString(CheckinOnProcess)), null);
                        }
                    }
                    swEvletroCheckIn.Stop();
                    Log.Verbose($"Checkin Evletro duration {swEvletroCheckIn.ElapsedMilliseconds}");

                    // After the catch path checkInResult is still null, so neither branch below
                    // runs.
                    if (checkInResult is CiboErrorArgs errorArg)
                    {
                        CiboError checkInError = errorArg.Error;

                        // On a reported failure the reservation is undone first, with the error
                        // message as the reason, and then the result becomes that error.
                        if (checkInError != null)
                        {
                            // Cancel reservation
                            await DoCancelReservation(checkInData, checkInError.Message);

                            result = RalranorCiboServiceResult<CiboCheckInData>.CreateCiboError(checkInError, null);
                        }
                    }
                    else if (checkInResult is CiboDidCheckInArgs didCheckInArgs)
                    {
                        result = RalranorCiboServiceResult<CiboCheckInData>.CreateSuccess(checkInData);
                    }

                    // Detaching the handlers keeps events from a later check-in away from this
                    // call's completion sources.
                    PeldaViaService.Delegate.OnDidCheckInEvent -= okHandler;
                    PeldaViaService.Delegate.OnCheckInFailedEvent -= errorHandler;
                }

                sw.Stop();
                Log.Verbose($"Checkin full duration {sw.ElapsedMilliseconds}");

                }
                finally
                {
                    // The flag is cleared even when a step throws, so a failed attempt does not
                    // block later check-ins; the exception still propagates to the caller.
                    _isDoingCheckIn = false;
                }
            }

            return result ?? RalranorCiboServiceResult<CiboCheckInData>.CreateRalranorError(UnknownError(), null);
        }

        /// <summary>
        /// Builds a product item from the class, party counts and stop in checkInData and stores it
        /// on that same object, so the caller's data is changed. checkInData.Stop must be non-null
        /// because its GlobalId and Name are read. A null item gives the fallback error; otherwise
        /// the success result wraps checkInData.
        /// </summary>
        protected async Task<RalranorCiboServiceResult<CiboCheckInData>> CreateCiboProductItem(CiboCheckInData checkInData)
        {
            var productItem = await _productService.CreateCiboProductItem(checkInData.FirstClass, checkInData.NumberAdults, checkInData.NumberAnimals, checkInData.NumberBikes, checkInData.NumberChildren, checkInData.Stop.GlobalId, checkInData.Stop.Name);

            checkInData.ProductItem = productItem;

            return checkInData.ProductItem != null ? RalranorCiboServiceResult<CiboCheckInData>.CreateSuccess(checkInData) : RalranorCiboServiceResult<CiboCheckInData>.CreateRalranorError(UnknownError(), null);
        }

        

        public async Task<RalranorCiboServiceResult<RalranorCheckOutResult>> CheckOut(CiboStop stop)
        {
            RalranorCiboServiceResult<RalranorCheckOutResult> t = null;

            if (!_isDoingCheckOut && stop != null)
            {
                _isDoingCheckOut = true;
                try
                {

                Stopwatch sw = Stopwatch.StartNew();

                t = await DoLogin<RalranorCheckOutResult>(null);
                if (t.Success)
                {
                    Stopwatch swEvletro = Stopwatch.StartNew();
                    // PeldaViaService.CheckOut returns void and its outcome is not awaited, so
                    // this stopwatch measures only the call itself.
                    PeldaViaService.CheckOut(stop);
                    swEvletro.Stop();
                    Log.Verbose($"Checkout Evletro duration {swEvletro.ElapsedMilliseconds}");
                    // Success is reported as soon as that call returns, with a
                    // RalranorCheckOutResult built from null; a failed login result is returned
                    // unchanged instead.
                    t = RalranorCiboServiceResult<RalranorCheckOutResult>.CreateSuccess(new RalranorCheckOutResult(null));
                }

                sw.Stop();
                Log.Verbose($"Checkout full duration {sw.ElapsedMilliseconds}");

                }
                finally
                {
                    _isDoingCheckOut = false;
                }
            }

            return t ?? RalranorCiboServiceResult<RalranorCheckOutResult>.CreateRalranorError(UnknownError(), null);
        }
    }
}
