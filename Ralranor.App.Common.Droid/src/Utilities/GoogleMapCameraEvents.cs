/*
 * Turns the Google Maps camera move, idle and move-cancelled callbacks into .NET events, so one
 * object can be registered as all three listeners. Each callback raises its event with empty
 * arguments and does nothing when there are no subscribers.
 */
using Android.Gms.Maps;
using System;

namespace Ralranor.App.Common.Droid.Utilities
{
    public class GoogleMapCameraEvents : Java.Lang.Object, GoogleMap.IOnCameraMoveListener, GoogleMap.IOnCameraIdleListener, GoogleMap.IOnCameraMoveCanceledListener
    {
        public event EventHandler CameraIdle;
        
        public event EventHandler CameraMove;
        
        public event EventHandler CameraMoveCanceled;

        public void OnCameraIdle()
        {
            CameraIdle?.Invoke(this, EventArgs.Empty);
        }

        public void OnCameraMoveCanceled()
        {
            CameraMoveCanceled?.Invoke(this, EventArgs.Empty);
        }

        public void OnCameraMove()
        {
            CameraMove?.Invoke(this, EventArgs.Empty);
        }
    }
}
