/*
 * Passes notifications raised by the PeldaVia service into the app's notification service and
 * handles the user's answer to them. The constructor subscribes to the service's display event,
 * and each event's notification is turned into a NotificationItem. The item's id carries the
 * "CIBO" prefix, the notification code, the first action code if there is one, and the local time.
 * CreateNotification rebuilds an equivalent item from only such an id and a message text, using a
 * regex to get the code back. Both kinds of item run ExecuteCiboNotificationAction, which shows a
 * two-button dialog and reports the chosen button to the PeldaVia service.
 */
using System;
using System.Text.RegularExpressions;
using Ralranor.App.Common.Extensions;
using Ralranor.App.Common.Services;
using Ralranor.App.Common.Theme;
using Ralranor.App.Core;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Architecture.Commands;
using Ralranor.App.Core.Contracts;
using Ralranor.App.Core.Services;
using Ralranor.App.Module.Ticketing;
using Ralranor.App.Module.VasWebApi.Contracts;
using Ralranor.App.PeldaVia.Contracts;
using Ralranor.App.PeldaVia.Models;
using Ralranor.App.PeldaVia.Models.EventArguments;
using Ralranor.App.Dordalio.Settings;
using Ralranor.App.Dordalio.Theme;
using Ralranor.App.UITest.Shared.Dordalio;
using INotificationService = Ralranor.App.Core.Contracts.INotificationService;

namespace Ralranor.App.Dordalio.Services
{
    public class CiboNotificationService
    {
        /// <summary>
        /// Every id built here starts with this prefix, and CreateNotification accepts only ids
        /// that start with it, so both places must use the same value.
        /// </summary>
        public static string NOTIFICATION_ID_PRE = "CIBO";

        /// <summary>
        /// If IPeldaViaService cannot be resolved when this object is built, nothing is subscribed
        /// and this instance never shows any notification.
        /// </summary>
        public CiboNotificationService()
        {
            var ciboService = CoreApp.Resolve<IPeldaViaService>();

            if (ciboService != null)
                ciboService.Delegate.OnDisplayNotificationEvent += OnDisplayNotificationEvent;
        }

        private void OnDisplayNotificationEvent(object sender, CiboNotificationArgs e)
        {
            var ciboNotification = e.Notification;
            // An event without a notification adds nothing.
            if (ciboNotification != null)
            {
                var notificationService = CoreApp.Resolve<INotificationService>();
                // The notification service takes a list, so the single converted item is wrapped
                // in a one-element list; if that service cannot be resolved, the notification is
                // dropped.
                notificationService?.AddNotifications(new System.Collections.Generic.List<INotificationItem>
                {
                    ConvertNotification(ciboNotification)
                });
            }
        }

        private NotificationItem ConvertNotification(CiboNotification ciboNotification)
        {
            var actionString = string.Empty;
            var ciboNotificationActions = ciboNotification.Actions;
            // Only the first action's code goes into the id and any further actions are ignored;
            // with no actions, the "-Action:" part is left out.
            var firstAction = System.Linq.Enumerable.FirstOrDefault(ciboNotificationActions);
            if (firstAction != null)
            {
                // For example, code 42 with a first action code 3 gives "CIBO-Code:42-Action:3-"
                // followed by the local time, which CreateNotification later parses back to 42.
                actionString = string.Format("{0}-Code:{1}-Action:{2}-{3}", NOTIFICATION_ID_PRE, ciboNotification.Code, firstAction.Code, DateTime.Now);
            }
            else
            {
                actionString = string.Format("{0}-Code:{1}-{2}", NOTIFICATION_ID_PRE, ciboNotification.Code, DateTime.Now);
            }

            // The time given here is the server time plus 15 seconds, whereas CreateNotification
            // passes the local DateTime.Now.
            return new NotificationItem(
                actionString,
               CoreApp.Resolve<ITimeService>().CurrentServerTime.AddSeconds(15),
                DordalioImageRessource.ICON_NAVBAR_MYWTA.Name,
                CoreApp.Resolve<IAppContext>().GetResString(Text.Message),
                ciboNotification.Text,
                new AsyncCommand(async () =>
                {
                    // The lambda captures only the code and the text, so the dialog can run after
                    // the event without the original notification object.
                    await ExecuteCiboNotificationAction(ciboNotification.Code, ciboNotification.Text);
                }))
            {
                DisplayBanner = true,
                Vibrate = true,
                PlayDefaultSound = true,
                LargeIcon = "ic_launcher_round",
                ChannelId = "EezyTicketsNotifications",
                ChannelTitle = CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_NOTIFICATION_CHANNEL_TITLE),
                ChannelMessage = CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_NOTIFICATION_CHANNEL_MESSAGE),
                UseLedColor = true,
                LedColor = CommonColor.NotificationLEDColor,
            };
        }

        public NotificationItem CreateNotification(string notificationId, string notificationMessage)
        {
            // A null id, or an id without the prefix, returns null, and the caller gets no item.
            if (notificationId != null && notificationId.StartsWith(NOTIFICATION_ID_PRE))
            {
                // The regex captures the digits between "-Code:" and the next hyphen, so
                // "CIBO-Code:42-Action:3-..." yields group 1 = "42"; an id without that pattern
                // returns null.
                var notificationCodeRegex = new Regex(@".*-Code:([0-9]+)-");
                var notificationCodeMatch = notificationCodeRegex.Match(notificationId);

                if (notificationCodeMatch.Success)
                {
                    // A digit run too long for an int makes int.Parse throw OverflowException.
                    var notificationCode = int.Parse(notificationCodeMatch.Groups[1].Value);

                    return new NotificationItem(
                        notificationId,
                        DateTime.Now,
                        DordalioImageRessource.ICON_NAVBAR_MYWTA.Name,
                        CoreApp.Resolve<IAppContext>().GetResString(Text.Message),
                        notificationMessage,
                        new AsyncCommand(async () =>
                        {
                            await ExecuteCiboNotificationAction(notificationCode, notificationMessage);
                        }))
                    {
                        DisplayBanner = true,
                        Vibrate = true,
                        PlayDefaultSound = true,
                        LargeIcon = "ic_launcher_round",
                        ChannelId = "EezyTicketsNotifications",
                        ChannelTitle = CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_NOTIFICATION_CHANNEL_TITLE),
                        ChannelMessage = CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_NOTIFICATION_CHANNEL_MESSAGE),
                        UseLedColor = true,
                        LedColor = CommonColor.NotificationLEDColor,
                    };
                }
            }

            return null;
        }

        /// <summary>
        /// Shows the text as a message with two buttons, continue journey and checkout, and passes
        /// the result to the PeldaVia service.
        /// </summary>
        public async System.Threading.Tasks.Task ExecuteCiboNotificationAction(int ciboNotificationCode, string ciboNotificationText)
        {
            var result = await CoreApp.Resolve<IAppContext>().Presenter.ShowMessageAsync(
                ciboNotificationText,
                CoreApp.Resolve<IAppContext>().GetResString(Text.Message),
                UITestAutomationDordalio.CiboNotification.View,
                new []
                {
                    CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_NOTIFICATION_ACTION_CONTINUE_JOURNEY),
                    CoreApp.Resolve<IAppContext>().GetResString(DordalioText.CIBO_NOTIFICATION_ACTION_CHECKOUT)
                });

            // A result of 0, the first button, is sent as 0 and any other result is sent as 1; if
            // the service cannot be resolved, no answer is sent.
            CoreApp.Resolve<IPeldaViaService>()?.HandleNotificationAction(ciboNotificationCode, result == 0 ? 0 : 1);
        }
    }
}
