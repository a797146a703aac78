/*
 * Describes a notification tied to a stop: a code, text, a forced check-out flag, maximum and
 * current durations, and a list of actions. DoCopy sets all seven properties and keeps the actions
 * list as the reference it was given, so the notification and the caller share that list.
 */
using System.Collections.Generic;

namespace Ralranor.App.PeldaVia.Models
{
    public class CiboNotification
    {
        public CiboStop Stop { get; set; }

        public int MaxDuration { get; set; }

        public bool IsForcedCheckOut { get; set; }

        public int CurrentDuration { get; set; }

        public int Code { get; set; }

        public List<CiboNotificationAction> Actions { get; set; }

        public string Text { get; set; }

        internal CiboNotification() { }

        public static CiboNotification DoCopy(int code, string text, bool isForcedCheckOut, CiboStop stop, int maxDuration, int currentDuration, List<CiboNotificationAction> actions)
        {
            return new CiboNotification()
            {
                Code = code,
                Text = text,
                IsForcedCheckOut = isForcedCheckOut,
                Stop = stop,
                MaxDuration = maxDuration,
                CurrentDuration = currentDuration,
                Actions = actions
            };
        }
    }
}
