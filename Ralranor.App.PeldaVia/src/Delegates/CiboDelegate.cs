/*
 * Turns service outcomes into .NET events. Each On... method wraps its data in an EventArgs
 * subclass and raises the matching event with this object as sender. Check-in, check-out, login,
 * logout and notification each have their own event, and failures carry a CiboError inside
 * CiboErrorArgs. When no handler is attached, the null-conditional call makes each method do
 * nothing.
 */
using Ralranor.App.Core.Extensions;
using Ralranor.App.PeldaVia.Contracts;
using Ralranor.App.PeldaVia.Models;
using Ralranor.App.PeldaVia.Models.EventArguments;
using System;
using System.Threading.Tasks;

namespace Ralranor.App.PeldaVia.Delegates
{
    public class CiboDelegate
    {
        public delegate void OnCheckInFailedEventHandler(object sender, CiboErrorArgs e);
        
        public delegate void OnCheckOutFailedEventHandler(object sender, CiboErrorArgs e);

        public delegate void OnDidCheckInEventHandler(object sender, CiboDidCheckInArgs e);
        
        public delegate void OnDidLoginEventHandler(object sender, EventArgs e);
        
        public delegate void OnDidLogoutEventHandler(object sender, EventArgs e);
        
        public delegate void OnDisplayNotificationEventHandler(object sender, CiboNotificationArgs e);
        
        public delegate void OnLoginFailedEventHandler(object sender, CiboErrorArgs e);


        public event OnDidCheckInEventHandler OnDidCheckInEvent;
        
        public event OnCheckInFailedEventHandler OnCheckInFailedEvent;

        /// <summary>
        /// Unlike the other events, these handlers return a Task, so the event is raised through
        /// the InvokeAsync extension rather than Invoke.
        /// </summary>
        public event Func<object, CiboCheckOutArgs, Task> OnDidCheckOutEvent;
        
        public event OnCheckOutFailedEventHandler OnCheckOutFailedEvent;

        public event OnDidLoginEventHandler OnDidLoginEvent;
        
        public event OnLoginFailedEventHandler OnLoginFailedEvent;

        public event OnDidLogoutEventHandler OnDidLogoutEvent;

        public event OnDisplayNotificationEventHandler OnDisplayNotificationEvent;


        public void OnDidCheckIn(CiboCheckInData checkInData, CiboTicket ticket)
        {
            CiboDidCheckInArgs e = new CiboDidCheckInArgs(checkInData, ticket);
           
            // The ?. operator reads the event delegate once, so a handler removed on another
            // thread between the check and the call cannot cause a NullReferenceException.
            OnDidCheckInEvent?.Invoke(this, e);
        }

        public void OnCheckInFailed(CiboError error)
        {
            CiboErrorArgs e = new CiboErrorArgs(error);
            
            OnCheckInFailedEvent?.Invoke(this, e);
        }

        public void OnDidCheckOut(CiboCheckOutData data, CiboCheckInData checkInData)
        {
            CiboCheckOutArgs e = new CiboCheckOutArgs(data, checkInData);

            OnDidCheckOutEvent?.InvokeAsync(this, e);
        }

        public void OnCheckOutFailed(CiboError error)
        {
            CiboErrorArgs e = new CiboErrorArgs(error);

            OnCheckOutFailedEvent?.Invoke(this, e);
        }

        /// <summary>
        /// Passes null instead of EventArgs.Empty, so OnDidLoginEvent handlers must not dereference
        /// their second argument; OnDidLogout does the same.
        /// </summary>
        public void OnDidLogin()
        {
            OnDidLoginEvent?.Invoke(this, null);
        }

        public void OnLoginFailed(CiboError error)
        {
            CiboErrorArgs e = new CiboErrorArgs(error);
            
            OnLoginFailedEvent?.Invoke(this, e);
        }

        public void OnDidLogout()
        {
            OnDidLogoutEvent?.Invoke(this, null);
        }

        /// <summary>
        /// The notification is forwarded unchanged, and subscribers decide how to show it.
        /// </summary>
        public void OnDisplayNotification(CiboNotification notification)
        {
            CiboNotificationArgs e = new CiboNotificationArgs(notification);

            OnDisplayNotificationEvent?.Invoke(this, e);
        }
    }
}
