/*
 * Contract for objects that raise an event when back is pressed.
 */
namespace Ralranor.App.Core.Droid.Utilities;

using System;

public interface IOnBackPressedHandler
{
    event EventHandler OnBackPressed;
}
