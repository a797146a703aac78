/*
 * Callback that receives the decor, its state and the current over-scroll offset as a float.
 */
using AndroidX.RecyclerView.Widget;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Ralranor.App.Core.Droid.Widget.OverScrollBounce;

public interface IOverScrollUpdateListener
{
    void OnOverScrollUpdate(IOverScrollDecor decor, int state, float offset);
}
