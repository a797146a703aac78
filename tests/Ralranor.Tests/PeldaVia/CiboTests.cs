using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using Ralranor.App.Common.ProductPresentation.ProductParameter;
using Ralranor.App.Common.Services;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Logging;
using Ralranor.App.PeldaVia.Contracts;
using Ralranor.App.PeldaVia.Models;
using Ralranor.App.PeldaVia.Models.EventArguments;
using Ralranor.App.PeldaVia.Services;
using Ralranor.App.PeldaVia.Utilities;
using Ralranor.Tests.Payment;
using Ralranor.Tests.Sqlite;
using Xunit;

namespace Ralranor.Tests.PeldaVia
{
    /// <summary>CoreApp's instance is process-wide, so these tests run alone.</summary>
    [Collection(SqliteCollection.Name)]
    public class CiboTests
    {
        /// <summary>The Cibo backend in process: answers by method and path, records the requests.</summary>
        private class Backend : HttpMessageHandler
        {
            public readonly Dictionary<string, (HttpStatusCode Status, string Body)> Answers = new Dictionary<string, (HttpStatusCode, string)>();
            public readonly List<(string Call, string Auth, JObject Body)> Requests = new List<(string, string, JObject)>();

            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                var call = request.Method + " " + request.RequestUri.PathAndQuery;
                Requests.Add((call, request.Headers.Authorization?.ToString(), request.Content == null ? null : JObject.Parse(await request.Content.ReadAsStringAsync())));
                var (status, body) = Answers.TryGetValue(call, out var answer) ? answer : (HttpStatusCode.NotFound, "");
                return new HttpResponseMessage(status) { Content = new StringContent(body) };
            }
        }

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

        /// <summary>The brand's part of the check-in (038's DordalioCiboService): login, reservation, its cancel.</summary>
        private class CiboService : BaseRalranorCiboService
        {
            public readonly List<string> Cancelled = new List<string>();
            protected override Task<RalranorCiboServiceResult<T>> DoLogin<T>(T data) => Task.FromResult(RalranorCiboServiceResult<T>.CreateSuccess(data));
            protected override Task<RalranorCiboServiceResult<CiboCheckInData>> DoReservation(CiboCheckInData checkInData, ICommand command)
            {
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

        private const string Ticket = "{\"ticket\":{\"qrCode\":\"UVI=\",\"tripId\":\"T1\",\"validFrom\":\"2025-03-01T10:00:00Z\",\"holder\":\"Jane Doe\"}}";
        private readonly Backend _backend = new Backend();
        private readonly PeldaViaService _peldaVia;
        private readonly Stub _presenter;

        public CiboTests()
        {
            Log.AppLog ??= new NullAppLog();
            _peldaVia = new PeldaViaService(new Config(), new HttpClient(_backend));
            _peldaVia.SetupController("https://cibo.test/api");
            _peldaVia.SetAccessTokenAccessToken("token", 3600);

            var presenter = Stub.Create<IPresenter>(out _presenter);
            var permissions = Stub.Create<IPermissionHelper>(out var permissionsFake);
            permissionsFake.Answers["GrantPermission"] = args => Task.FromResult(new GrantPermissionState(true, false));
            var products = Stub.Create<ICommonProductService>(out var productsFake);
            productsFake.Answers["CreateCiboProductItem"] = args => Task.FromResult(new ProductItem("cibo", null, null));
            var app = Stub.Create<IAppContext>(out var appFake);
            var services = new ServiceCollection().AddSingleton<IPeldaViaService>(_peldaVia).AddSingleton(permissions).AddSingleton(products).AddSingleton(app).BuildServiceProvider();
            appFake.Answers["get_ServiceProvider"] = _ => services;
            appFake.Answers["get_Presenter"] = _ => presenter;
            new CoreApp().InitializeApp(app, new NullAppLog());
        }

        private static CiboCheckInData CheckInData(int adults = 2) =>
            CiboCheckInData.DoCopy(CiboStop.DoCopy("Münster Hbf", "de:05515:41000", 20, 51.95, 7.63), adults, 1, 0, 1, false);

        [Fact]
        public async Task CheckIn_ThenCheckOut_TracksTheTrip_AndSendsTheStopWithTheToken()
        {
            _backend.Answers["POST /api/checkin"] = (HttpStatusCode.OK, Ticket);
            _backend.Answers["POST /api/checkout"] = (HttpStatusCode.OK, "{\"tripId\":\"T1\",\"price\":2.4,\"destination\":{\"name\":\"Hiltrup\",\"globalId\":\"de:2\"}}");
            var service = new CiboService();

            var checkIn = await service.CheckIn(CheckInData(), null);

            Assert.True(checkIn.Success);
            Assert.True(_peldaVia.IsCheckedIn);
            Assert.Equal("T1", _peldaVia.CurrentTicket.TripId);
            var (call, auth, body) = _backend.Requests.Single();
            Assert.Equal("POST /api/checkin", call);
            Assert.Equal("Bearer token", auth);
            Assert.Equal("de:05515:41000", (string)body["stop"]["globalId"]);
            Assert.Equal(2, (int)body["numberAdults"]);
            Assert.Equal(4711, (long)body["orderNumber"]);

            var checkedOut = new TaskCompletionSource<CiboCheckOutArgs>();
            _peldaVia.Delegate.OnDidCheckOutEvent += (sender, e) => { checkedOut.TrySetResult(e); return Task.CompletedTask; };
            Assert.True((await service.CheckOut(CiboStop.DoCopy("Hiltrup", "de:2", null, null, null))).Success);
            var args = await checkedOut.Task.WaitAsync(TimeSpan.FromSeconds(10));

            Assert.Equal("de:2", (string)_backend.Requests.Last().Body["stop"]["globalId"]);
            Assert.Equal(2.4, args.CheckOutData.Price);
            Assert.Same(checkIn.Content, args.CheckInData);
            Assert.False(_peldaVia.IsCheckedIn);
            Assert.Null(_peldaVia.CurrentTicket);
        }

        [Fact]
        public async Task BackendRefusingTheCheckIn_CancelsTheReservation_AndAnswersItsError()
        {
            _backend.Answers["POST /api/checkin"] = (HttpStatusCode.Conflict, "{\"code\":-1011,\"message\":\"Payment not possible\"}");
            var service = new CiboService();

            var result = await service.CheckIn(CheckInData(), null);

            Assert.False(result.Success);
            Assert.Equal((int)CiboErrorCode.PaymentNotPossible, result.CiboError.Code);
            Assert.Equal(new[] { "Payment not possible" }, service.Cancelled);
            Assert.False(_peldaVia.IsCheckedIn);
        }

        [Fact]
        public async Task CheckInWithoutAnAdult_IsRefused_BeforeAnythingIsSent()
        {
            var result = await new CiboService().CheckIn(CheckInData(adults: 0), null);

            Assert.Equal("unknown", result.RalranorError.Message);
            Assert.Empty(_backend.Requests);
        }

        [Fact]
        public async Task UnauthorizedError_DropsTheToken_SoTheNextCallSendsNothing()
        {
            await _peldaVia.ErrorHandler.HandleError(new CiboError((int)CiboErrorCode.RequestFailed, "failed"), CiboErrorScope.CheckIn, CiboErrorExecutionType.None);
            Assert.Equal("token", _peldaVia.AccessToken);

            await _peldaVia.ErrorHandler.HandleError(new CiboError((int)CiboErrorCode.Unauthorized, "401"), CiboErrorScope.CheckIn, CiboErrorExecutionType.None);
            var result = await _peldaVia.GetOrderWindows();

            Assert.Null(_peldaVia.AccessToken);
            Assert.Equal((int)CiboErrorCode.UserNotLoggedIn, result.Error.Code);
            Assert.Empty(_backend.Requests);
        }

        [Fact]
        public async Task ActiveCheckInError_OffersToResume_AndResumingTakesUpTheBackendsTrip()
        {
            _backend.Answers["GET /api/trips/current"] = (HttpStatusCode.OK, "{\"checkIn\":{\"stop\":{\"name\":\"Münster Hbf\",\"globalId\":\"de:1\"},\"numberAdults\":1}," + Ticket.Substring(1));
            // The user presses the last button the alert offers.
            _presenter.Answers["ShowMessageAsync"] = args => Task.FromResult(((string[])args.Last()).Length - 1);

            await _peldaVia.ErrorHandler.HandleError(new CiboError((int)CiboErrorCode.ActiveCheckIn, "active"), CiboErrorScope.CheckIn);

            Assert.True(_peldaVia.IsCheckedIn);
            Assert.Equal("de:1", _peldaVia.CurrentCheckInData.Stop.GlobalId);
            Assert.Equal("T1", _peldaVia.CurrentTicket.TripId);
        }
    }
}
