/*
 * Callback that receives the decor and its old and new states whenever its over-scroll state
 * changes.
 */
using AndroidX.RecyclerView.Widget;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Ralranor.App.Core.Droid.Widget.OverScrollBounce;

public interface IOverScrollStateListener
{
    void OnOverScrollStateChange(IOverScrollDecor decor, int oldState, int newState);
}
