/*
 * Tells an over-scroll decoration which view it wraps and whether that view is scrolled fully to
 * its start or end.
 */
using AndroidX.RecyclerView.Widget;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Ralranor.App.Core.Droid.Widget.OverScrollBounce;

public interface IOverScrollDecoratorAdapter
{
    View GetView();
    bool IsInAbsoluteStart();
    bool IsInAbsoluteEnd();
}
