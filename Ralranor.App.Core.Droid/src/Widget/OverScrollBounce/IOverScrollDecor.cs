/*
 * Contract for an over-scroll decoration attached to a view. It reports its current state as an
 * int and takes listeners for state changes and offset updates.
 */
using AndroidX.RecyclerView.Widget;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Ralranor.App.Core.Droid.Widget.OverScrollBounce;

public interface IOverScrollDecor
{
    void Detach();
    View GetView();
    int GetCurrentState();
    void SetOverScrollStateListener(IOverScrollStateListener listener);
    void SetOverScrollUpdateListener(IOverScrollUpdateListener listener);
}
