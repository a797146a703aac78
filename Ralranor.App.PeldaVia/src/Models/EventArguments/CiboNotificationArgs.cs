/*
 * Carries one notification to OnDisplayNotificationEvent handlers, set once and stored without a
 * null check.
 */
using System;

namespace Ralranor.App.PeldaVia.Models.EventArguments
{
    public class CiboNotificationArgs : EventArgs
    {
        public CiboNotificationArgs(CiboNotification notification)
        {
            Notification = notification;
        }

        public CiboNotification Notification { get; }
    }
}
