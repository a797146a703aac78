/*
 * Tests the fare lookup step that the adapter configuration adds to connection pages. Serve starts
 * a one-shot HTTP listener on loopback. Transformation points the calculator settings at it and
 * returns the configured page transformation. Each test then reads both the JSON the
 * transformation posted and the tariff data written back onto the connections. The tests expect
 * that only tariff entries owned by "voe" are sent and kept.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Ralranor.TravelEnquiry.Client;
using Ralranor.TravelEnquiry.Custom;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;
using Xunit;
using static Ralranor.Tests.TravelEnquiry.TravelEnquiryTestData;

namespace Ralranor.Tests.TravelEnquiry
{
    public class TariffCalculatorTests
    {
        /// <summary>
        /// A minimal calculator reply with one ticket. Its product number 42 and display text
        /// "Einzelfahrt" are expected to become the match key "FTR|42|Einzelfahrt". The match value
        /// is expected to be Base64 of a text that contains the display text.
        /// </summary>
        private const string Answer =
            "{\"antwortliste\":[{\"ticketdatenliste\":[{\"eingabedaten\":{\"produkt\":{\"nr\":\"42\"}},\"anzeigetext\":\"Einzelfahrt\"}]}]}";

        /// <summary>
        /// Serves one request on 127.0.0.1 with the given status and body and returns what was posted.
        /// </summary>
        private static (string url, Task<string> posted) Serve(HttpStatusCode status, string body)
        {
            // HttpListener cannot bind port 0, so a TcpListener on port 0 lets the OS choose a
            // free port. The port is read and then released so the HttpListener can take it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            // Serves exactly one request and then stops the listener. Awaiting the task yields the
            // posted body and also shows that the exchange has finished.
            var posted = Task.Run(async () =>
            {
                var context = await listener.GetContextAsync();
                var request = await new StreamReader(context.Request.InputStream).ReadToEndAsync();
                // The status is set before the body is written, because the status line and
                // headers go out with the first write.
                context.Response.StatusCode = (int)status;
                var bytes = Encoding.UTF8.GetBytes(body);
                await context.Response.OutputStream.WriteAsync(bytes, 0, bytes.Length);
                context.Response.Close();
                listener.Stop();
                return request;
            });
            return ($"http://127.0.0.1:{port}", posted);
        }

        private static Func<Ralranor.TravelEnquiry.Collections.PagingCollection<Connection>, Ralranor.TravelEnquiry.Collections.PagingCollection<Connection>> Transformation(string url)
        {
            var settings = Settings();
            // The calculator settings are set on a new Settings object, so no other test sees this
            // URL.
            settings.WelveRelTarifrechnerConfig = new WelverelTarifrechnerConfig { Url = url, Path = "tc", Timeout = TimeSpan.FromSeconds(10) };
            return AdapterConfigurationEnum.Trias12_Melravex.GetCustomizationData(settings).ConnectionDataTransformation;
        }

        [Fact]
        public async Task OwnFaresAreLookedUpAndAttachedToTheirConnection()
        {
            var (url, posted) = Serve(HttpStatusCode.OK, Answer);
            // The own connection carries an owned entry and a foreign one; the second connection
            // carries only a foreign entry.
            var own = Connection(new DateTime(2024, 5, 6, 8, 0, 0), "7", new TariffInfo { TariffOwnerId = "voe" }, new TariffInfo { TariffOwnerId = "other" });
            var foreign = Connection(new DateTime(2024, 5, 6, 9, 0, 0), "7", new TariffInfo { TariffOwnerId = "other" });

            // The transformation runs synchronously, so the calculator has already been called
            // when it returns.
            var page = Transformation(url)(Page(own, foreign));

            var request = JObject.Parse(await posted);
            var fahrt = request["anfrageliste"].Single()["verbindungsliste"].Single()["fahrtenliste"].Single();
            Assert.Equal("A", (string)fahrt["vonhalt"]);
            Assert.Equal("B", (string)fahrt["bishalt"]);
            Assert.Equal("7", (string)fahrt["linie"]);

            // The own connection is expected to keep just its owned entry, with exactly one match.
            var match = page.First().TarifficationData.Single().MatchResult.Single();
            Assert.Equal("FTR|42|Einzelfahrt", match.Key);
            Assert.Contains("Einzelfahrt", Encoding.UTF8.GetString(Convert.FromBase64String(match.Value)));
            // The connection with only a foreign entry is expected to have no tariff entries left.
            Assert.Empty(page.Last().TarifficationData);
        }

        [Fact]
        public async Task FailedCalculatorLeavesConnectionsUnpriced()
        {
            // The calculator answers 500 with a plain-text body.
            var (url, posted) = Serve(HttpStatusCode.InternalServerError, "down");
            var own = Connection(new DateTime(2024, 5, 6, 8, 0, 0), "7", new TariffInfo { TariffOwnerId = "voe" });

            var page = Transformation(url)(Page(own));

            // Awaiting the posted body proves the calculator was still called before the failure
            // was handled.
            await posted;
            // The owned entry is expected to stay in place, with an empty match result instead of
            // a price.
            Assert.Empty(page.Single().TarifficationData.Single().MatchResult);
        }
    }
}
