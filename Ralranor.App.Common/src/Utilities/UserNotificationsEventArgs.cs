/*
 * Event data that carries customer notifications in a public field, which stays null unless the
 * sender sets it.
 */
using System;
using System.Collections.Generic;
using Ralranor.App.Module.VasWebApi.Models.Information;

namespace Ralranor.App.Common.Utilities
{
    public class UserNotificationsEventArgs : EventArgs
    {
        public IList<ICustomerNotification> Notifications;
    }
}
