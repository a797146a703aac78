/*
 * Callback that is given the position a RecyclerView snapped to.
 */
using Android.Util;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace Ralranor.App.Core.Droid.Widget.RecyclerViewSnapHelper;

public interface ISnapListener
{
    void OnSnap(int position);
}
