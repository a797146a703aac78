/*
 * Contract for a service that holds check-in state, an access token, the current ticket and
 * check-in data behind read-only properties, and offers check-in, check-out and lookup calls. The
 * six async lookups return result types that pair a payload with a CiboError. CheckIn, CheckOut,
 * ForceCheckOut and DeleteAccessToken return nothing, while the token setter returns a bare
 * CiboError.
 */
using Ralranor.App.PeldaVia.Models;
using Ralranor.App.PeldaVia.Utilities;
using System.Threading.Tasks;
using Ralranor.App.PeldaVia.Delegates;

namespace Ralranor.App.PeldaVia.Contracts
{
    public interface IPeldaViaService
    {
        CiboDelegate Delegate { get; }

        CiboErrorHandler ErrorHandler { get; }

        bool IsCheckedIn { get; }

        string AccessToken { get; }

        string LogFilePath { get; }

        CiboTicket CurrentTicket { get; }

        CiboCheckInData CurrentCheckInData { get; }


        void SetupController(string backendUrl);

        void CheckIn(CiboCheckInData checkInData);

        void CheckOut(CiboStop stop);

        void ForceCheckOut();

        void DeleteAccessToken();

        void HandleNotificationAction(int notificationCode, int actionCode);

        Task<CiboError> CancelCheckInCallback();

        Task<NearbyStopsResult> GetNearbyStops();

        Task<GetBestPriceResult> GetBestPrice(string from, string to);

        Task<GetMyTicketsResult> GetMyTickets(string from, string to, int index, int maxNumber);

        Task<GetMyTicketsResult> GetMyTickets(long orderWindowId);

        Task<GetOrderWindowsResult> GetOrderWindows();

        Task<int?> GetServerTimeDifference();

        Task<GetTicketDetailsResult> GetTicketDetails(long ticketId);

        /// <summary>
        /// Returns the error directly rather than as a task, so callers can inspect it at once.
        /// </summary>
        CiboError SetAccessTokenAccessToken(string accessToken, long expiresIn);

        Task<bool> ResumeCurrentTrip();
    }
}
