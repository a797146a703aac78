/*
 * Over-scroll phases numbered 0 to 3: idle, dragging past the start or end side, and bouncing
 * back.
 */
using AndroidX.RecyclerView.Widget;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Ralranor.App.Core.Droid.Widget.OverScrollBounce;

public enum OverScrollState
{
    StateIdle = 0,
    StateDragStartSide = 1,
    StateDragEndSide = 2,
    StateBounceBack = 3
}
