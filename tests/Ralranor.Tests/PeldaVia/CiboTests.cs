/*
 * Drives BaseRalranorCiboService's check-in through a subclass whose login, reservation and cancel
 * return fixed results. It runs against a PeldaViaService that the constructor registers with
 * CoreApp, together with stubbed presenter, permission, product and app-context services. Each
 * test gets a fresh PeldaViaService holding the access token "token". Tests then set its Ticket,
 * run CheckIn and CheckOut, and read back its check-in state, token and error handler. The
 * error-handler tests call HandleError directly and read the dialogs from the presenter stub's
 * recorded calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.Services;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.PeldaVia.Contracts;
using Ralranor.App.PeldaVia.Models;
using Ralranor.App.PeldaVia.Services;
using Ralranor.App.PeldaVia.Utilities;
using Ralranor.Tests.Sqlite;
using Xunit;

namespace Ralranor.Tests.PeldaVia
{
    /// <summary>CoreApp's instance is process-wide, so these tests run alone.</summary>
    [Collection(SqliteCollection.Name)]
    public class CiboTests
    {
        /// <summary>
        /// Error-handler settings: the alert text is the error's own message, so tests can compare
        /// dialog texts with the messages they raise. The button and failure titles are fixed
        /// strings the asserts look for, and no automation ids are given.
        /// </summary>
        private class Config : CiboErrorHandlerConfig
        {
            public override string GetTextForError(CiboError error, CiboErrorScope scope, CiboErrorExecutionType executionType) => error.Message;
            public override string MessageTitle => "Cibo";
            public override string OkayButtonTitle => "OK";
            public override string ResumeTripButtonTitle => "Resume";
            public override string ResumeTripFailed => "Failed";
            public override IUITestAutomationId AlertTestAutomationId(int code) => null;
            public override IUITestAutomationId InfoDialogTestAutomationId(int code) => null;
        }

        /// <summary>The brand's part of the check-in (Ralranor.App.Dordalio's DordalioCiboService): login, reservation, its cancel.</summary>
        private class CiboService : BaseRalranorCiboService
        {
            /// <summary>
            /// Every cancellation reason, in call order; the refused check-in test compares it with
            /// the error code's name.
            /// </summary>
            public readonly List<string> Cancelled = new List<string>();
            /// <summary>
            /// When true, DoLogin throws instead of answering, so a failed login can be simulated
            /// and then cleared on the same instance.
            /// </summary>
            public bool Offline;
            protected override Task<RalranorCiboServiceResult<T>> DoLogin<T>(T data) => Offline ? throw new InvalidOperationException("offline") : Task.FromResult(RalranorCiboServiceResult<T>.CreateSuccess(data));
            protected override Task<RalranorCiboServiceResult<CiboCheckInData>> DoReservation(CiboCheckInData checkInData, ICommand command)
            {
                // A fixed order number the happy-path test asserts on, showing that CheckIn
                // answers with the reservation's result.
                checkInData.OrderNumber = 4711;
                return Task.FromResult(RalranorCiboServiceResult<CiboCheckInData>.CreateSuccess(checkInData));
            }
            protected override Task<bool> DoCancelReservation(CiboCheckInData checkInData, string cancellationReason)
            {
                Cancelled.Add(cancellationReason);
                return Task.FromResult(true);
            }
            protected override RalranorCiboError UnknownError() => new RalranorCiboError("unknown");
        }

        private readonly PeldaViaService _peldaVia;
        private readonly Stub _presenter;

        /// <summary>
        /// xUnit builds a new instance per test, so each test gets its own PeldaViaService and
        /// presenter stub, and CoreApp is initialized again with a fresh service provider.
        /// </summary>
        public CiboTests()
        {
            // Keeps a log that an earlier test already installed; only a missing one is replaced.
            Log.AppLog ??= new NullAppLog();
            _peldaVia = new PeldaViaService(new Config());
            // The token "token" that UnauthorizedError_DropsTheToken checks: it stays after other
            // errors and is gone after Unauthorized.
            _peldaVia.SetAccessTokenAccessToken("token", 3600);

            var presenter = Stub.Create<IPresenter>(out _presenter);
            var permissions = Stub.Create<IPermissionHelper>(out var permissionsFake);
            // Every permission request answers as granted.
            permissionsFake.Answers["GrantPermission"] = args => Task.FromResult(new GrantPermissionState(true, false));
            var products = Stub.Create<ICommonProductService>(out var productsFake);
            // CheckIn's product item comes from here; the happy-path test only checks that one is
            // attached.
            productsFake.Answers["CreateCiboProductItem"] = args => Task.FromResult(new ProductItem("cibo", null, null));
            var app = Stub.Create<IAppContext>(out var appFake);
            var services = new ServiceCollection().AddSingleton<IPeldaViaService>(_peldaVia).AddSingleton(permissions).AddSingleton(products).AddSingleton(app).BuildServiceProvider();
            // The app context's ServiceProvider and Presenter are read through property getters,
            // which the stub sees as calls named get_ServiceProvider and get_Presenter.
            appFake.Answers["get_ServiceProvider"] = _ => services;
            appFake.Answers["get_Presenter"] = _ => presenter;
            new CoreApp().InitializeApp(app, new NullAppLog());
        }

        /// <summary>
        /// A check-in at one stop with the given number of adults; passing 0 builds the adult-less
        /// case that its own test expects to be refused.
        /// </summary>
        private static CiboCheckInData CheckInData(int adults = 2) =>
            CiboCheckInData.DoCopy(CiboStop.DoCopy("Münster Hbf", "de:05515:41000", 20, 51.95, 7.63), adults, 1, 0, 1, false);

        [Fact]
        public async Task CheckIn_WithTheReservation_EndsCheckedIn_AndCheckOutIsSent()
        {
            // Sets the ticket the check-in runs against; the refusing-backend test is the one that
            // leaves it unset.
            _peldaVia.Ticket = CiboTicket.DoCopy("UVI=", "T1", "2025-03-01T10:00:00Z", null, "Jane Doe", null, null, null, null);
            var service = new CiboService();

            var checkIn = await service.CheckIn(CheckInData(), null);

            Assert.True(checkIn.Success);
            Assert.Equal(4711, checkIn.Content.OrderNumber);
            Assert.NotNull(checkIn.Content.ProductItem);
            // Assert.Same shows the service keeps the very object that CheckIn answered.
            Assert.Same(checkIn.Content, _peldaVia.CurrentCheckInData);
            Assert.True((await service.CheckOut(CiboStop.DoCopy("Hiltrup", "de:2", null, null, null))).Success);
        }

        [Fact]
        public async Task CheckInAndCheckOut_WhoseLoginThrew_CanBeDoneAgain()
        {
            _peldaVia.Ticket = CiboTicket.DoCopy("UVI=", "T1", "2025-03-01T10:00:00Z", null, "Jane Doe", null, null, null, null);
            var service = new CiboService { Offline = true };
            var stop = CiboStop.DoCopy("Hiltrup", "de:2", null, null, null);
            // The login exception propagates out of both CheckIn and CheckOut rather than becoming
            // a failed result.
            await Assert.ThrowsAsync<InvalidOperationException>(() => service.CheckIn(CheckInData(), null));
            await Assert.ThrowsAsync<InvalidOperationException>(() => service.CheckOut(stop));

            // Clearing the flag on the same instance shows that the failed attempts left no state
            // that blocks a retry.
            service.Offline = false;

            Assert.True((await service.CheckIn(CheckInData(), null)).Success);
            Assert.True((await service.CheckOut(stop)).Success);
        }

        [Fact]
        public async Task BackendRefusingTheCheckIn_CancelsTheReservation_AndAnswersItsError()
        {
            // No ticket is set on this test's fresh PeldaViaService. The asserts expect a
            // RequestFailed result, one cancel whose reason is the code's name, and no active
            // check-in afterwards.
            var service = new CiboService();

            var result = await service.CheckIn(CheckInData(), null);

            Assert.False(result.Success);
            Assert.Equal((int)CiboErrorCode.RequestFailed, result.CiboError.Code);
            Assert.Equal(new[] { "RequestFailed" }, service.Cancelled);
            Assert.False(_peldaVia.IsCheckedIn);
        }

        [Fact]
        public async Task CheckInWithoutAnAdult_IsRefused_BeforeAnythingIsSent()
        {
            // With adults: 0 the refusal is reported through UnknownError, so the message is the
            // one the override returns.
            var result = await new CiboService().CheckIn(CheckInData(adults: 0), null);

            Assert.Equal("unknown", result.RalranorError.Message);
        }

        [Fact]
        public async Task UnauthorizedError_DropsTheToken()
        {
            // A non-auth error leaves the token in place, which ties the drop below to the
            // Unauthorized code.
            await _peldaVia.ErrorHandler.HandleError(new CiboError((int)CiboErrorCode.RequestFailed, "failed"), CiboErrorScope.CheckIn, CiboErrorExecutionType.None);
            Assert.Equal("token", _peldaVia.AccessToken);

            await _peldaVia.ErrorHandler.HandleError(new CiboError((int)CiboErrorCode.Unauthorized, "401"), CiboErrorScope.CheckIn, CiboErrorExecutionType.None);

            Assert.Null(_peldaVia.AccessToken);
        }

        [Fact]
        public async Task ActiveCheckInError_OffersToResume_AndSaysWhenTheTripCannotBeResumed()
        {
            // The user presses the last button the alert offers.
            _presenter.Answers["ShowMessageAsync"] = args => Task.FromResult(((string[])args.Last()).Length - 1);

            // Only the error and scope are passed here, and the execution type takes its default.
            // The first alert offers OK and Resume; the stub presses Resume, and the second alert
            // shows ResumeTripFailed's text.
            await _peldaVia.ErrorHandler.HandleError(new CiboError((int)CiboErrorCode.ActiveCheckIn, "active"), CiboErrorScope.CheckIn);

            // Each presenter call's first argument is its message text, so this lists both alerts
            // in the order they were shown.
            Assert.Equal(new[] { "active", "Failed" }, _presenter.Calls.Select(c => (string)c.Args[0]));
            Assert.Equal(new[] { "OK", "Resume" }, (string[])_presenter.Calls[0].Args.Last());
        }
    }
}
