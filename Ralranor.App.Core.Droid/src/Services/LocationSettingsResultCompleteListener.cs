/*
 * Handles the result of a location-settings check task. Success is ignored. A failure whose status
 * is ResolutionRequired starts the system resolution dialog from the given activity, using request
 * code 500, so the result comes back to that activity with that code.
 */
using System;

using Android.App;
using Android.Content;
using Android.Gms.Common.Apis;
using Android.Gms.Tasks;
using Android.Locations;
using Android.OS;

namespace Ralranor.App.Core.Droid.Services
{
    public class LocationSettingsResultCompleteListener : Java.Lang.Object, IOnSuccessListener, IOnFailureListener
    {
        /// <summary>
        /// The request code that the resolution result carries back to the activity.
        /// </summary>
        public const int ResolvableApiExceptionRequestCode = 500;
        private readonly Activity _context;

        public LocationSettingsResultCompleteListener(Activity context)
        {
            this._context = context;
        }

        public void OnFailure(Java.Lang.Exception e)
        {
            // The failure is expected to be an ApiException, and any other exception type makes
            // this cast throw.
            int statusCode = ((ApiException)e).StatusCode;

            switch (statusCode)
            {
                case (CommonStatusCodes.ResolutionRequired):
                    try
                    {
                        ((ResolvableApiException)e).StartResolutionForResult(this._context, ResolvableApiExceptionRequestCode);
                    }
                    catch (IntentSender.SendIntentException)
                    {
                    }
                    // Every other status code is ignored without action.
                    break;
            }
        }

        public void OnSuccess(Java.Lang.Object result)
        {            
        }
    }
}
