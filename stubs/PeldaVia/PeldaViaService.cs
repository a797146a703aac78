// Stand-in for the Cibo check-in and check-out service (its client and the operator's backend) behind Ralranor.App.PeldaVia's IPeldaViaService (see README "Stand-ins").
using System;
using System.Threading.Tasks;
using Ralranor.App.PeldaVia.Models;
using Ralranor.App.PeldaVia.Utilities;

namespace Ralranor.App.PeldaVia.Services
{
    /// <summary>
    /// Reaches no backend: it keeps the access token and a trip checked in and gives them back.
    /// Every call that asks the backend answers request failed, so every check-in fails, unless a
    /// test's own call has set <see cref="Ticket"/>.
    /// </summary>
    public class PeldaViaService : BasePeldaViaService
    {
        string _accessToken;
        CiboCheckInData _currentCheckInData;
        CiboTicket _currentTicket;

        public PeldaViaService(CiboErrorHandlerConfig errorHandlerConfig) : base(errorHandlerConfig)
        {
        }

        /// <summary>Set only by a test's own call: the ticket a check-in is issued, in the backend's place.</summary>
        public CiboTicket Ticket { get; set; }

        public override bool IsCheckedIn => _currentCheckInData != null;

        public override string AccessToken => _accessToken;

        public override CiboCheckInData CurrentCheckInData => _currentCheckInData;

        public override CiboTicket CurrentTicket => _currentTicket;

        /// <summary>The backend's address; no backend is reached.</summary>
        public override void SetupController(string backendUrl)
        {
        }

        public override CiboError SetAccessTokenAccessToken(string accessToken, long expiresIn)
        {
            _accessToken = accessToken;
            Delegate.OnDidLogin();
            return null;
        }

        public override void DeleteAccessToken()
        {
            _accessToken = null;
            Delegate.OnDidLogout();
        }

        public override void CheckIn(CiboCheckInData checkInData)
        {
            if (Ticket == null)
            {
                Delegate.OnCheckInFailed(RequestFailed());
                return;
            }

            _currentCheckInData = checkInData;
            _currentTicket = Ticket;
            Delegate.OnDidCheckIn(checkInData, Ticket);
        }

        public override void CheckOut(CiboStop stop) => Delegate.OnCheckOutFailed(RequestFailed());

        public override void ForceCheckOut() => Delegate.OnCheckOutFailed(RequestFailed());

        public override Task<CiboError> CancelCheckInCallback() => Task.FromResult(RequestFailed());

        /// <summary>The stand-in shows no notification, so no action follows one.</summary>
        public override void HandleNotificationAction(int notificationCode, int actionCode)
        {
        }

        public override Task<bool> ResumeCurrentTrip() => Task.FromResult(false);

        public override Task<NearbyStopsResult> GetNearbyStops() => Task.FromResult(new NearbyStopsResult(null, RequestFailed()));

        static CiboError RequestFailed() => new CiboError((int)CiboErrorCode.RequestFailed, nameof(CiboErrorCode.RequestFailed));

        // Declared by BasePeldaViaService; the program calls none of them.
        public override string LogFilePath => throw new NotSupportedException(nameof(LogFilePath));

        public override Task<GetBestPriceResult> GetBestPrice(string from, string to) => throw new NotSupportedException(nameof(GetBestPrice));

        public override Task<GetMyTicketsResult> GetMyTickets(string from, string to, int index, int maxNumber) => throw new NotSupportedException(nameof(GetMyTickets));

        public override Task<GetMyTicketsResult> GetMyTickets(long orderWindowId) => throw new NotSupportedException(nameof(GetMyTickets));

        public override Task<GetOrderWindowsResult> GetOrderWindows() => throw new NotSupportedException(nameof(GetOrderWindows));

        public override Task<int?> GetServerTimeDifference() => throw new NotSupportedException(nameof(GetServerTimeDifference));

        public override Task<GetTicketDetailsResult> GetTicketDetails(long ticketId) => throw new NotSupportedException(nameof(GetTicketDetails));
    }
}
