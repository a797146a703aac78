/*
 * GetTariffProductsByConnectionData turns the connections into a TcRequest through CreateRequest
 * and serializes it without null properties. It posts the result with the proxy, timeout and
 * Authorization header taken from the config, then wraps the outcome in an EnquiryResponse. Every
 * failure, from serialization through transport to parsing, comes back as a response rather than
 * an exception. Each call builds and disposes its own handler and HttpClient, so calls share no
 * connection state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Ralranor.TravelEnquiry.Client;
using Ralranor.TravelEnquiry.Contracts;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;
using Ralranor.TravelEnquiry.Response;
using Ralranor.TravelEnquiry.TariffCalculator.Models.Request;
using Ralranor.TravelEnquiry.TariffCalculator.Models.Response;

namespace Ralranor.TravelEnquiry.TariffCalculator
{
    /// <summary>
    /// Client of the remote tariff calculator: posts one fare request per connection and reads the
    /// answers, which come back in the same order.
    /// </summary>
    public class WelveRelTariffCalculator
    {
        /// <summary>
        /// Read on every call for URL, path, proxy, credentials, timeout and authorization value.
        /// </summary>
        private readonly WelverelTarifrechnerConfig _config;

        public WelveRelTariffCalculator(WelverelTarifrechnerConfig config)
        {
            _config = config;
        }

        public async Task<IEnquiryResponse<TcResponse>> GetTariffProductsByConnectionData(IEnumerable<Connection> connections)
        {
            // Declared outside the try so the catch can still return any response text already
            // read. For example, a 200 whose body fails to deserialize keeps that body in the
            // error response.
            string body = null;
            try
            {
                // NullValueHandling.Ignore drops null properties. A section without a Course sends
                // no Linie property at all rather than "Linie": null.
                var request = JsonConvert.SerializeObject(CreateRequest(connections),
                    new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });

                var handler = new HttpClientHandler();
                if (!string.IsNullOrEmpty(_config.Proxy))
                {
                    // Credentials are attached only when a proxy user name is set; otherwise the
                    // proxy is used without authentication.
                    handler.Proxy = new WebProxy(_config.Proxy)
                    {
                        Credentials = string.IsNullOrEmpty(_config.ProxyUserName)
                            ? null
                            : new NetworkCredential(_config.ProxyUserName, _config.ProxyPassword)
                    };
                    handler.UseProxy = true;
                }

                using (var client = new HttpClient(handler))
                {
                    // Without a configured Timeout the HttpClient default applies. An expired
                    // timeout throws TaskCanceledException, which the catch turns into an error
                    // response.
                    if (_config.Timeout.HasValue)
                    {
                        client.Timeout = _config.Timeout.Value;
                    }

                    // Url and Path are joined with exactly one added slash, so a Url ending in a
                    // slash yields a double slash. An invalid result makes new Uri throw, which
                    // the catch reports.
                    var message = new HttpRequestMessage(HttpMethod.Post, new Uri(_config.Url + "/" + _config.Path))
                    {
                        Content = new StringContent(request, Encoding.UTF8, "application/json")
                    };
                    if (!string.IsNullOrEmpty(_config.Authentication))
                    {
                        // The value is sent verbatim without header parsing, so it must be the
                        // complete header value, scheme included. The bool result of
                        // TryAddWithoutValidation is ignored.
                        message.Headers.TryAddWithoutValidation("Authorization", _config.Authentication);
                    }

                    using (var answer = await client.SendAsync(message).ConfigureAwait(false))
                    {
                        // The body is read before the status check so that error responses also
                        // carry the server's text.
                        body = await answer.Content.ReadAsStringAsync().ConfigureAwait(false);
                        if (answer.StatusCode != HttpStatusCode.OK)
                        {
                            // Any status other than 200, including other 2xx codes, is reported as
                            // a third-party error. A null ReasonPhrase becomes an empty message.
                            return new EnquiryResponse<TcResponse>(null, answer.StatusCode, EnquiryError.InternalError3rdParty, answer.ReasonPhrase ?? "", null, body);
                        }

                        // A body that is not valid JSON for TcResponse throws here and ends in the
                        // catch, with the raw body kept.
                        return new EnquiryResponse<TcResponse>(JsonConvert.DeserializeObject<TcResponse>(body), HttpStatusCode.OK, EnquiryError.NoError, "", null, body);
                    }
                }
            }
            catch (Exception e)
            {
                // The 500 status is set locally; it does not come from the server.
                return new EnquiryResponse<TcResponse>(null, HttpStatusCode.InternalServerError, EnquiryError.InternalError3rdParty, e.Message, e, body);
            }
        }

        /// <summary>
        /// One request per connection; each section becomes a journey from its start to its
        /// destination stop (IDs of the default namespace) at the scheduled times.
        /// </summary>
        public static TcRequest CreateRequest(IEnumerable<Connection> connections)
        {
            // Three connections give an AnfrageListe of three entries, each holding exactly one
            // Verbindung. A null connections sequence makes Select throw ArgumentNullException.
            return new TcRequest
            {
                AnfrageListe = connections.Select((connection, index) => new Anfrage
                {
                    VerbindungsListe = new List<Verbindung>
                    {
                        new Verbindung
                        {
                            // The Select index is the connection's position in the input (0, 1,
                            // 2…), which lets each answer be matched back to its connection. Null
                            // Sections give an empty FahrtenListe, and null Course, Start or
                            // Destination leave the matching fields null.
                            SollBezug = index,
                            FahrtenListe = (connection.Sections ?? new List<Section>()).Select(section => new Fahrt
                            {
                                Linie = section.Course?.Line,
                                VonHalt = section.Start?.GetId(),
                                BisHalt = section.Destination?.GetId(),
                                Abfahrt = section.Start?.Departure?.Scheduled,
                                Ankunft = section.Destination?.Arrival?.Scheduled
                            }).ToList()
                        }
                    }
                }).ToList()
            };
        }
    }
}
