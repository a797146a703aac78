using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using Ralranor.Api.Core.Extensions;
using Ralranor.App.Core;
using Ralranor.App.Core.Contracts;
using Ralranor.App.PeldaVia.Models;
using Ralranor.App.PeldaVia.Utilities;

namespace Ralranor.App.PeldaVia.Services
{
    /// <summary>
    /// The check-in and check-out service against the Cibo backend that SetupController names:
    /// JSON over HTTP, each call with the access token as bearer. A failed call answers the
    /// backend's { code, message } as the CiboError, or the client-side code of CiboErrorCode.
    /// </summary>
    public class PeldaViaService : BasePeldaViaService
    {
        static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver(),
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
            NullValueHandling = NullValueHandling.Ignore
        };

        static readonly JsonSerializer Serializer = JsonSerializer.Create(JsonSettings);

        readonly HttpClient _httpClient;
        Uri _backendUri;
        string _accessToken;
        DateTime _accessTokenExpiry;
        CiboCheckInData _currentCheckInData;
        CiboTicket _currentTicket;

        public PeldaViaService(CiboErrorHandlerConfig errorHandlerConfig, HttpClient httpClient = null) : base(errorHandlerConfig)
        {
            _httpClient = httpClient ?? new HttpClient();
        }

        public override bool IsCheckedIn => _currentCheckInData != null;

        public override string AccessToken => _accessToken;

        public override string LogFilePath => string.Empty;

        public override CiboCheckInData CurrentCheckInData => _currentCheckInData;

        public override CiboTicket CurrentTicket => _currentTicket;

        public override void SetupController(string backendUrl)
        {
            _backendUri = new Uri(backendUrl.EndsWith("/") ? backendUrl : backendUrl + "/", UriKind.Absolute);
        }

        public override CiboError SetAccessTokenAccessToken(string accessToken, long expiresIn)
        {
            if (string.IsNullOrEmpty(accessToken))
            {
                return Error(CiboErrorCode.UserNotLoggedIn);
            }

            if (expiresIn <= 0)
            {
                return Error(CiboErrorCode.AccessTokenExpired);
            }

            _accessToken = accessToken;
            _accessTokenExpiry = DateTime.UtcNow.AddSeconds(expiresIn);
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
            DoCheckIn(checkInData).DoNotWait();
        }

        async Task DoCheckIn(CiboCheckInData checkInData)
        {
            var (ticket, error) = await Send(HttpMethod.Post, "checkin", body => ReadTicket(body?["ticket"]) ?? throw new JsonSerializationException("No ticket"), new
            {
                checkInData.Stop,
                checkInData.NumberAdults,
                checkInData.NumberChildren,
                checkInData.NumberAnimals,
                checkInData.NumberBikes,
                checkInData.FirstClass,
                checkInData.ExistingTicket,
                checkInData.CommonOptions,
                checkInData.OrderNumber
            });

            if (error != null)
            {
                Delegate.OnCheckInFailed(error);
                return;
            }

            _currentTicket = ticket;
            _currentCheckInData = checkInData;
            Delegate.OnDidCheckIn(checkInData, ticket);
        }

        public override void CheckOut(CiboStop stop)
        {
            DoCheckOut(stop).DoNotWait();
        }

        /// <summary>
        /// Without a stop the backend ends the trip where it last saw it.
        /// </summary>
        public override void ForceCheckOut()
        {
            DoCheckOut(null).DoNotWait();
        }

        async Task DoCheckOut(CiboStop stop)
        {
            var (checkOutData, error) = await Send(HttpMethod.Post, "checkout", Read<CiboCheckOutData>, new { Stop = stop, Force = stop == null });

            if (error != null)
            {
                Delegate.OnCheckOutFailed(error);
                return;
            }

            var checkInData = _currentCheckInData;
            _currentCheckInData = null;
            _currentTicket = null;
            Delegate.OnDidCheckOut(checkOutData, checkInData);
        }

        public override async Task<CiboError> CancelCheckInCallback()
        {
            var (_, error) = await Send(HttpMethod.Post, "checkin/cancel", body => body);
            if (error == null)
            {
                _currentCheckInData = null;
                _currentTicket = null;
            }

            return error;
        }

        /// <summary>
        /// The check-out action ends the trip; the other actions leave it running.
        /// </summary>
        public override void HandleNotificationAction(int notificationCode, int actionCode)
        {
            if (actionCode == (int)CiboNotificationActionCode.CheckOut)
            {
                ForceCheckOut();
            }
        }

        /// <summary>
        /// Takes up the trip the backend holds as checked in, and tells the delegate as a
        /// check-in; a backend without a trip ends the one kept here.
        /// </summary>
        public override async Task<bool> ResumeCurrentTrip()
        {
            var (trip, error) = await Send(HttpMethod.Get, "trips/current", body => (CheckIn: Read<CiboCheckInData>(body?["checkIn"]), Ticket: ReadTicket(body?["ticket"])));
            if (error != null)
            {
                return false;
            }

            _currentCheckInData = trip.CheckIn;
            _currentTicket = trip.Ticket;
            if (trip.CheckIn == null)
            {
                return false;
            }

            Delegate.OnDidCheckIn(trip.CheckIn, trip.Ticket);
            return true;
        }

        public override async Task<NearbyStopsResult> GetNearbyStops()
        {
            var permission = await CoreApp.Resolve<IPermissionHelper>().GrantPermission(Permission.Location);
            if (!permission.PermissionGranted)
            {
                return new NearbyStopsResult(null, Error(CiboErrorCode.MissingLocationPermission));
            }

            var location = await CoreApp.Resolve<ILocationProvider>().GetUserLocationAsync(RequestState.Implicit, true);
            if (location == null)
            {
                return new NearbyStopsResult(null, Error(CiboErrorCode.CouldNotGetCurrentPosition));
            }

            var (stops, error) = await Send(HttpMethod.Get, FormattableString.Invariant($"stops/nearby?lat={location.Latitude}&lon={location.Longitude}"), Read<List<CiboStop>>);
            if (error == null && (stops == null || stops.Count == 0))
            {
                error = Error(CiboErrorCode.NoStopsNearby);
            }

            return new NearbyStopsResult(error == null ? stops : null, error);
        }

        public override async Task<GetBestPriceResult> GetBestPrice(string from, string to)
        {
            var (result, error) = await Send(HttpMethod.Get, $"bestprice?from={Uri.EscapeDataString(from)}&to={Uri.EscapeDataString(to)}", Read<List<CiboBestPriceResult>>);
            return new GetBestPriceResult(result, error);
        }

        public override async Task<GetMyTicketsResult> GetMyTickets(string from, string to, int index, int maxNumber)
        {
            var (tickets, error) = await Send(HttpMethod.Get, $"mytickets?from={Uri.EscapeDataString(from)}&to={Uri.EscapeDataString(to)}&index={index}&maxNumber={maxNumber}", Read<List<CiboMyTicket>>);
            return new GetMyTicketsResult(tickets, error);
        }

        public override async Task<GetMyTicketsResult> GetMyTickets(long orderWindowId)
        {
            var (tickets, error) = await Send(HttpMethod.Get, $"orderwindows/{orderWindowId}/mytickets", Read<List<CiboMyTicket>>);
            return new GetMyTicketsResult(tickets, error, orderWindowId);
        }

        public override async Task<GetOrderWindowsResult> GetOrderWindows()
        {
            var (orderWindows, error) = await Send(HttpMethod.Get, "orderwindows", Read<List<CiboOrderWindow>>);
            return new GetOrderWindowsResult(orderWindows, error);
        }

        public override async Task<GetTicketDetailsResult> GetTicketDetails(long ticketId)
        {
            var (ticket, error) = await Send(HttpMethod.Get, $"mytickets/{ticketId}", Read<CiboMyTicket>);
            return new GetTicketDetailsResult(ticket, error);
        }

        /// <summary>
        /// The backend gives no time difference.
        /// </summary>
        public override Task<int?> GetServerTimeDifference()
        {
            return Task.FromResult<int?>(null);
        }

        static CiboError Error(CiboErrorCode code)
        {
            return new CiboError((int)code, code.ToString());
        }

        static T Read<T>(JToken body)
        {
            return body == null || body.Type == JTokenType.Null ? default(T) : body.ToObject<T>(Serializer);
        }

        static CiboTicket ReadTicket(JToken ticket)
        {
            return ticket == null || ticket.Type == JTokenType.Null ? null : CiboTicket.DoCopy(
                (string)ticket["qrCode"], (string)ticket["tripId"], (string)ticket["validFrom"], (string)ticket["validTo"],
                (string)ticket["holder"], (string)ticket["dob"], (string)ticket["gender"],
                (string)ticket["tariffScopeArea"], ticket["tariffScope"]?.ToObject<string[]>());
        }

        /// <summary>
        /// Sends one request with the access token; without a token, or with an expired one, no
        /// request is made.
        /// </summary>
        async Task<(T Content, CiboError Error)> Send<T>(HttpMethod method, string path, Func<JToken, T> read, object body = null)
        {
            if (string.IsNullOrEmpty(_accessToken))
            {
                return (default(T), Error(CiboErrorCode.UserNotLoggedIn));
            }

            if (DateTime.UtcNow >= _accessTokenExpiry)
            {
                return (default(T), Error(CiboErrorCode.AccessTokenExpired));
            }

            try
            {
                using (var request = new HttpRequestMessage(method, new Uri(_backendUri, path)))
                {
                    request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", _accessToken);
                    if (body != null)
                    {
                        request.Content = new StringContent(JsonConvert.SerializeObject(body, JsonSettings), Encoding.UTF8, "application/json");
                    }

                    using (var response = await _httpClient.SendAsync(request))
                    {
                        var text = await response.Content.ReadAsStringAsync();
                        var json = string.IsNullOrWhiteSpace(text) ? null : JToken.Parse(text);
                        if (response.IsSuccessStatusCode)
                        {
                            return (read(json), null);
                        }

                        if (json is JObject answer && answer["code"] != null)
                        {
                            return (default(T), new CiboError((int)answer["code"], (string)answer["message"]));
                        }

                        return (default(T), Error(response.StatusCode == HttpStatusCode.Unauthorized ? CiboErrorCode.Unauthorized : CiboErrorCode.RequestFailed));
                    }
                }
            }
            catch (TaskCanceledException)
            {
                return (default(T), Error(CiboErrorCode.RequestTimeOut));
            }
            catch (HttpRequestException)
            {
                return (default(T), Error(CiboErrorCode.NoInternetConnection));
            }
            catch (Exception e) when (e is JsonException || e is ArgumentException || e is InvalidCastException || e is InvalidOperationException)
            {
                return (default(T), Error(CiboErrorCode.InvalidResponse));
            }
        }
    }
}
