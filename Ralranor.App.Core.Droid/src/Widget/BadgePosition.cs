/*
 * Corner where a badge is placed; the values start at 1, so 0 is not a defined position.
 */
namespace Ralranor.App.Core.Droid.Widget;

using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using AndroidX.AppCompat.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;

public enum BadgePosition
{
    TopLeft = 1,
    TopRight = 2
}
