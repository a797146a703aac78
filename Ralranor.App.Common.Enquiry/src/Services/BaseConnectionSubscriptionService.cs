using Ralranor.Api.Core.Contracts;
using Ralranor.App.Common.Enquiry.Api.VasWebApi.Models;
using Ralranor.App.Common.Enquiry.Contracts;
using Ralranor.App.Common.Enquiry.Models;
using Ralranor.App.Common.Enquiry.Utilities;
using Ralranor.App.Common.Enquiry.ViewModels;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Extensions;
using Ralranor.App.Core.Logging;
using Ralranor.App.UITest.Shared;
using Ralranor.App.Module.Ticketing;
using Ralranor.TravelEnquiry.Definitions;
using Ralranor.TravelEnquiry.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Ralranor.App.Common.Enquiry.Services
{
    /// <summary>
    /// Diese Basisklasse dient der Bereitstellung allgemeiner Funktionalitäten im Zusammenhang mit der Verwaltung von Verbindungsabonnements.
    /// Sie bietet Methoden zur Hinzufügung, Entfernung und Aktualisierung von Verbindungsabonnements.
    /// Die spezifischen Implementierungen der abstrakten Methoden sind in abgeleiteten Klassen für die jeweilige Plattform erforderlich.
    /// </summary>
    public abstract class BaseConnectionSubscriptionService : IConnectionSubscriptionService
    {
        #region Constants
        /// <summary>
        /// Der Schlüssel für den Zugriff auf die gespeicherten Verbindungsabonnements in der Key/Value-Datenbank
        /// </summary>
        private const string SubscriptionDbKey = "SavedSubscription";
        #endregion

        #region Private members
        /// <summary>
        /// Zugriff auf die CoreApp
        /// </summary>
        private readonly ICoreApp _coreApp;
        /// <summary>
        /// Zugriff auf Key/Value-Datenbank zur Speicherung und zum Abrufen von Verbindungsabonnements.
        /// </summary>
        private readonly IKeyValueDatabase _keyValueDatabase;
        /// <summary>
        /// Helper, um Berechtigungen anzufordern.
        /// </summary>
        private readonly IPermissionHelper _permissionHelper;
        #endregion

        #region Abstract methods
        /// <summary>
        /// Entfernt das Verbindungsabonnement auf der jeweiligen Plattform.
        /// </summary>
        /// <param name="subscriptionId">Die Id des zu entfernenden Verbindungsabonnements.</param>
        public abstract void RemoveSubscriptionOnPlatform(string subscriptionId);

        /// <summary>
        /// Fügt das Verbindungsabonnement auf der jeweiligen Plattform hinzu.
        /// </summary>
        /// <param name="subscription">Das hinzuzufügende Verbindungsabonnement.</param>
        /// <returns>true, wenn das Abonnement hinzugefügt wurde</returns>
        public abstract Task<bool> AddSubscriptionOnPlatform(ConnectionSubscriptionModel subscription);
        #endregion

        #region Public methods

        #region Constructor
        /// <summary>
        /// Initialisiert eine neue Instanz der Klasse BaseConnectionSubscriptionService.
        /// Diese Klasse enthält Methoden zur Verwaltung von Verbindungsabonnements, einschließlich Hinzufügung, Entfernung und Abrufen von Abonnements.
        /// </summary>
        /// <param name="coreApp">Zugriff auf die CoreApp</param>
        /// <param name="keyValueDatabase">Zugriff auf die Key/Value-Datenbank zur Speicherung und zum Abrufen von Verbindungsabonnements.</param>
        /// <param name="permissionHelper">Helper, um Berechtigungen anzufordern.</param>
        public BaseConnectionSubscriptionService(ICoreApp coreApp,
            IKeyValueDatabase keyValueDatabase,
            IPermissionHelper permissionHelper)
        {
            _coreApp = coreApp;
            _keyValueDatabase = keyValueDatabase;
            _permissionHelper = permissionHelper;
        }
        #endregion

        /// <summary>
        /// Fügt eine neue Verbindungsabonnementmodell zur Datenbank hinzu oder aktualisiert die vorhandene, wenn bereits ein Abonnement mit derselben Id vorhanden ist.
        /// </summary>
        /// <param name="subscription">Das neue Verbindungsabonnement.</param>
        public async Task AddSubscription(ConnectionSubscriptionModel subscription)
        {
            // Nothing is stored or scheduled unless notification permission is granted; on refusal
            // the call returns without any feedback to the caller.
            var permissionResult = await _permissionHelper.GrantPermission(Permission.Notification);

            if (permissionResult.PermissionGranted)
            {
                // This is an informational message even though it is written at error level; the
                // same holds for the other log calls in this class.
                _coreApp.AppLog.Error($"Neue Subscription hinzugefügt: {subscription}");

                // füge das Abonnement auf der entsprechenden Plattform hinzu
                var result = await AddSubscriptionOnPlatform(subscription);

                // The list is only written after the platform accepted the subscription, so a
                // platform failure leaves the stored list unchanged.
                if (result)
                {
                    var subscriptions = await GetSubscriptions();
                    // Ids are compared with ordinal string equality, so ids differing only in case
                    // count as different subscriptions.
                    var existingSubscription = subscriptions.FirstOrDefault(s => s.Id == subscription.Id);
                    if (existingSubscription != null)
                    {
                        _coreApp.AppLog.Error("Subscription bereits gespeichert - alte ersetzt");
                        // The replacement keeps the old position in the list, so the stored order
                        // stays stable when a subscription is updated.
                        var index = subscriptions.IndexOf(existingSubscription);
                        subscriptions.Remove(existingSubscription);
                        subscriptions.Insert(index, subscription);
                    }
                    else
                    {
                        _coreApp.AppLog.Error("Subscription hinzugefügt");
                        subscriptions.Add(subscription);
                    }
                    // The whole list is rewritten under one key; with two calls running
                    // concurrently, the later write can drop the other's change.
                    await SetSubscriptions(subscriptions);
                }
            }
        }

        /// <summary>
        /// Ruft alle gespeicherten Abonnements aus der Key/Value-Datenbank ab.
        /// </summary>
        public static List<ConnectionSubscriptionModel> GetSubscriptions(IKeyValueDatabase keyValueDatabase)
        {
            // A missing or unreadable entry yields an empty list, so callers never need a null
            // check.
            return keyValueDatabase.GetValues<ConnectionSubscriptionModel>(SubscriptionDbKey) ?? new List<ConnectionSubscriptionModel>();
        }

        /// <summary>
        /// Ruft alle gespeicherten Abonnements aus der Key/Value-Datenbank ab.
        /// </summary>
        public async Task<List<ConnectionSubscriptionModel>> GetSubscriptions()
        {
            // Same fallback as the synchronous overload: a null result from the database becomes a
            // new empty list.
            return await _keyValueDatabase.GetValuesAsync<ConnectionSubscriptionModel>(SubscriptionDbKey) ?? new List<ConnectionSubscriptionModel>();
        }

        /// <summary>
        /// Entfernt ein Verbindungsabonnement anhand der ID aus der Datenbank.
        /// </summary>
        /// <param name="subscriptionId">Die Id des zu entfernenden Verbindungsabonnement.</param>
        public async Task RemoveSubscription(string subscriptionId)
        {
            // The platform removal only runs for ids that are actually stored; an unknown id
            // changes nothing but still rewrites the unchanged list.
            var subscriptions = await GetSubscriptions();
            var subscription = subscriptions.FirstOrDefault(s => s.Id == subscriptionId);
            if (subscription != null)
            {
                // The platform entry is removed before the stored list is saved, so a failing save
                // leaves a stored subscription without a platform entry.
                RemoveSubscriptionOnPlatform(subscriptionId);
                subscriptions.Remove(subscription);
            }
            await SetSubscriptions(subscriptions);
        }

        /// <summary>
        /// Setzt die Werte für das Verbindungsabonnement in der Key/Value-Datenbank.
        /// </summary>
        /// <param name="subscriptions">Die Werte, die gesetzt werden sollen</param>
        public async Task SetSubscriptions(List<ConnectionSubscriptionModel> subscriptions)
        {
            // A failed write is only logged and never reported to the caller.
            var result = await _keyValueDatabase.SetValuesAsync(SubscriptionDbKey, subscriptions);
            if (result)
            {
                _coreApp.AppLog.Error("SetSubscriptions erfolgreich");
            }
            else
            {
                _coreApp.AppLog.Error("SetSubscriptions fehlgeschlagen");
            }
        }

        /// <summary>
        /// Berechnet die Abweichung zwischen der geplanten Abfahrtszeit und der geschätzten Abfahrtszeit einer Verbindung.
        /// </summary>
        /// <param name="connectionViaDateFound">Ergebnisobjekt, welches eine Verbindung enthält, auf verspätungen geprüft werden soll</param>
        /// <returns>Verzögerung in ganzen Minuten</returns>
        public static int DepartureDiscrepancy(ConnectionsWithProductRequestsResult connectionViaDateFound)
        {
            // Both times come from the first section only, so a delay on a later change of vehicle
            // is not reflected.
            var scheduledDebarturTime = connectionViaDateFound.Connection?.Sections?.FirstOrDefault()?.Start?.Departure?.Scheduled;
            var estimatedDebarturTime = connectionViaDateFound.Connection?.Sections?.FirstOrDefault()?.Start?.Departure?.Estimated;

            // Prüfe, ob die verbleibenden Zeiten jeweils ungleich minimum-Date sind, bevor die Differenz berechnet wird
            if (scheduledDebarturTime.HasValue && scheduledDebarturTime.Value != DateTime.MinValue &&
                estimatedDebarturTime.HasValue && estimatedDebarturTime.Value != DateTime.MinValue)
            {
                // Wird die Verbindung noch fahren wird berechnet. Fußwege ohne Linien ausschließen. 
                if (connectionViaDateFound.Connection?.Sections?.Any(section => section != null && section.Course.Type != MoTTypeEnum.Walk) != false)
                {
                    // Example: scheduled 10:00, estimated 10:07:40 gives 7.67 minutes, rounded to
                    // 8; an early departure gives a negative value.
                    var lateTime = (estimatedDebarturTime.Value - scheduledDebarturTime.Value).TotalMinutes;
                    return (int)Math.Round(lateTime);
                }
            }
            // Zero also stands for missing times, MinValue placeholders and connections that
            // consist only of footpaths, so it cannot be told apart from an on-time departure.
            return 0;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Wählt im neu angezeigten Verbindungs-ViewModel die Verbindung aus, die zum Verbindungsabonnement passt.
        /// </summary>
        /// <param name="sender">Der Auslöser des Ereignisses</param>
        /// <param name="e">Die Daten zur geänderten Anzeige</param>
        /// <param name="connectionId">Die Id der gesuchten Verbindung</param>
        /// <param name="connectionSubscriptionHandledTcs">Wird gesetzt, sobald die Verbindung ausgewählt wurde</param>
        private static void MonitorPresentationChangedForConnectionSubscription(object sender, PresentationChangedEventArgs e, string connectionId, TaskCompletionSource<bool> connectionSubscriptionHandledTcs)
        {
            // The completed check makes sure only the first matching presentation selects the
            // connection; later presentation changes are ignored.
            if (e.NewTopPresentation.ViewModel is IBaseConnectionsViewModel connectionsVm && !connectionSubscriptionHandledTcs.Task.IsCompleted)
            {
                // Connections are matched by the id generated from the connection data, not by
                // object identity, so the same derivation must be used when the subscription is
                // created.
                var connection = connectionsVm.Connections.OfType<ConnectionModel>().FirstOrDefault(cm => ConnectionSubscriptionServiceHelper.GenerateConnectionId(cm.Connection) == connectionId);
                if (connection is not null)
                {
                    connectionsVm.SelectConnection?.Execute(connection);
                    // TrySetResult is used so that a result that was already set does not throw.
                    connectionSubscriptionHandledTcs.TrySetResult(true);
                }
            }
        }
        #endregion
    }
}
