/*
 * Once a message dialog is shown, gives each of its positive, negative and neutral buttons the
 * same left and right padding, and when a neutral button exists turns the bar holding the buttons
 * vertical so they stack.
 */
using Android.App;
using Android.Content;
using Android.Widget;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;

namespace Ralranor.App.Core.Droid.Architecture
{
    /// <summary>
    /// Arranges a message dialog's buttons once it shows: each gets the dialog's side padding, and three
    /// buttons are stacked, one below the other.
    /// </summary>
    internal class ButtonArrangementAlertDialogShowListener : Java.Lang.Object, IDialogInterfaceOnShowListener
    {
        private readonly AlertDialog _alertDialog;
        private readonly Activity _activity;
        private readonly int _padding;

        public ButtonArrangementAlertDialogShowListener(AlertDialog alertDialog, Activity activity, int padding)
        {
            _alertDialog = alertDialog;
            _activity = activity;
            _padding = padding;
        }

        public void OnShow(IDialogInterface dialog)
        {
            var buttons = new[]
            {
                _alertDialog.GetButton((int)DialogButtonType.Positive),
                _alertDialog.GetButton((int)DialogButtonType.Negative),
                _alertDialog.GetButton((int)DialogButtonType.Neutral),
            };

            foreach (var button in buttons)
            {
                // A button the dialog was built without comes back as null and is skipped. Only
                // the horizontal padding changes; top and bottom keep their values.
                button?.SetPadding(_padding, button.PaddingTop, _padding, button.PaddingBottom);
            }

            // The bar is reached through the neutral button's parent, so a dialog without a
            // neutral button keeps its buttons side by side.
            if (buttons[2] != null && buttons[2].Parent is LinearLayout buttonBar)
            {
                buttonBar.Orientation = Orientation.Vertical;
            }
        }
    }
}
