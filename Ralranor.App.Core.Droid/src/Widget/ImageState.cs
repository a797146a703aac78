/*
 * Image interaction state: none, dragging or zooming, with None as 0.
 */
namespace Ralranor.App.Core.Droid.Widget;

using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using AndroidX.AppCompat.Widget;
using Android.Util;
using Android.Views;

public enum ImageState
{
    None = 0,
    Drag = 1,
    Zoom = 2,
}
