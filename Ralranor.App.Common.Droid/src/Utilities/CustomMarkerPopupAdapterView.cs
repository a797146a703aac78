/*
 * Supplies Google Maps with the contents of a marker's info window. Returning null from
 * GetInfoWindow keeps the default window frame, so the map then asks GetInfoContents for the inner
 * view.
 */
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Views;
using Android.Widget;
using Java.Lang;

namespace Ralranor.App.Common.Droid.Utilities
{
    public class CustomMarkerPopupAdapterView : Object, GoogleMap.IInfoWindowAdapter
    {
        private readonly LayoutInflater _layoutInflater;

        public CustomMarkerPopupAdapterView(LayoutInflater layoutInflater)
        {
            _layoutInflater = layoutInflater;
        }

        public View GetInfoWindow(Marker marker)
        {
            return null;
        }

        public View GetInfoContents(Marker marker)
        {
            // A fresh view is inflated, with no parent, on every call, so nothing is shared
            // between markers.
            View view = _layoutInflater.Inflate(Resource.Layout.info_window_custom_map_marker, null);

            TextView title = view.FindViewById<TextView>(Resource.Id.MarkerTitle);

            // The title is set only when the layout actually contains that text view.
            if (title != null)
                title.Text = marker.Title;

            return view;
        }
    }
}
