// Stand-in for the ticket-shop web API: information (alive, server time, feature flags, minimum version, customer notices, tariff-point data), legal content and static documents.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Ralranor.App.Module.VasWebApi;
using Ralranor.App.Module.VasWebApi.Models.Information;
using Ralranor.App.Module.VasWebApi.Models.Legal;
using Ralranor.App.Module.VasWebApi.Models.ProductSearch;

namespace VasServer
{
    internal sealed partial class Api
    {
        private const string NoticeTimeFormat = "yyyyMMdd_HHmmss";

        private void AddInformation()
        {
            _routes["Information/IsAlive"] = _ => new NoContent();
            _routes["Information/IsDatabaseAlive"] = _ =>
            {
                var watch = Stopwatch.StartNew();
                var ok = Catalogue.TariffPoints.Any() && Catalogue.Products.Any();
                return new DatabaseAliveResult { Ok = ok, AllWsTime = watch.ElapsedMilliseconds, Errors = ok ? null : "The catalogue is empty." };
            };
            _routes["Information/GetServerTime"] = _ =>
            {
                var now = DateTime.Now;
                var zone = TimeZoneInfo.Local;
                // The clock to the tick: cut to Json's whole seconds, it set the app's server time
                // (TimeService) up to a second behind this one, so a ticket valid from now could wait for its begin.
                return new JRaw(JsonConvert.SerializeObject(new ServerTime
                {
                    LocalDateTime = now,
                    UniversalDateTime = now.ToUniversalTime(),
                    LocalTimeZoneInfo = zone.Id,
                    DaylightName = zone.DaylightName,
                    StandardName = zone.StandardName,
                    IsDaylightSavingTime = zone.IsDaylightSavingTime(now)
                }, new JsonSerializerSettings { DateFormatString = "yyyy-MM-ddTHH:mm:ss.fffffff" }));
            };
            _routes["Information/FeatureFlags"] = _ => new FeatureFlagsContainer { FeatureFlags = Catalogue.FeatureFlags };
            // The environment variable MINIMUM_VERSION (e.g. 2.0.0), when set, is the minimum version of both platforms in place of the catalogue's.
            _routes["Information/GetMinimumVersion"] = _ => Environment.GetEnvironmentVariable("MINIMUM_VERSION")?.Trim() is { Length: > 0 } minimum
                ? new MinimumVersionResponseModel { AndroidVersion = minimum, IosVersion = minimum }
                : Catalogue.MinimumVersion;
            _routes["Information/LoadCustomerNotifications"] = _ => CurrentNotices();
            _routes["Information/TariffPointsUpdateDate"] = _ => new TariffPointsUpdateDateResult
            {
                TariffPointsUpdateDate = Catalogue.TariffPointsUpdated,
                TariffPointsCount = Catalogue.TariffPoints.Count()
            };
            // The idents of the tariff points for the app's offline search, under the catalogue's version.
            _routes["Information/StaticSearchTariffPoints"] = _ => new StaticSearchTariffPointsResponseModel
            {
                Version = Catalogue.TariffPointsUpdated.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture),
                TariffPointIdents = Catalogue.TariffPoints.Select(p => p.TariffPointIdent).ToList()
            };
            _routes["Legal/GetContent"] = _ => Catalogue.Legal;
            _routes["Legal/GetInfo"] = _ => new LegalInfo
            {
                TermsUpdateDate = Catalogue.DocumentsUpdated,
                PrivacyPolicyUpdateDate = Catalogue.DocumentsUpdated,
                TrackingInfoUpdateDate = Catalogue.DocumentsUpdated
            };
            _routes["Settings/Password"] = _ => Catalogue.PasswordRules;
        }

        /// <summary>
        /// The notices whose show window holds the present moment.
        /// </summary>
        private CustomerNotification[] CurrentNotices()
        {
            var now = DateTime.Now.ToString(NoticeTimeFormat, CultureInfo.InvariantCulture);
            return Catalogue.Notices.Where(n => string.CompareOrdinal(n.TimeShowFrom_yyyyMMdd_HHmmss ?? "", now) <= 0 &&
                                                 string.CompareOrdinal(now, n.TimeShowUntil_yyyyMMdd_HHmmss ?? "99991231_235959") <= 0).ToArray();
        }

        /// <summary>
        /// The customer notices, a document of the catalogue, or else a file of the folder static/
        /// beside the program (the legal documents, the route map).
        /// </summary>
        private byte[] StaticContent(string path)
        {
            if (string.Equals(path, VasWebApiPaths.LoadCustomerNotificationsStatic, StringComparison.OrdinalIgnoreCase))
            {
                return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(CurrentNotices(), Json));
            }

            var document = Catalogue.Documents.FirstOrDefault(d => string.Equals(d.Key, path, StringComparison.OrdinalIgnoreCase)).Value;
            var file = Path.Combine(AppContext.BaseDirectory, "static", path);
            return document != null ? Encoding.UTF8.GetBytes(document) : File.Exists(file) ? File.ReadAllBytes(file) : null;
        }
    }
}
