using Android.Content;
using Android.Views;
using Android.Views.InputMethods;

namespace Ralranor.App.Core.Droid.Utilities
{
    /// <summary>
    /// Opens the soft keyboard for a field and closes it for a window.
    /// </summary>
    public static class AndroidKeyboardHelper
    {
        public static void OpenKeyboard(View view, Context context)
        {
            if (view == null || context == null)
            {
                return;
            }

            view.RequestFocus();
            (context.GetSystemService(Context.InputMethodService) as InputMethodManager)?.ShowSoftInput(view, ShowFlags.Implicit);
        }

        /// <summary>
        /// The focused view's window token closes the keyboard; without a focused view the window
        /// keeps its keyboard hidden.
        /// </summary>
        public static void CloseKeyboard(View currentFocus, Context context, Window window)
        {
            if (currentFocus != null && context != null)
            {
                (context.GetSystemService(Context.InputMethodService) as InputMethodManager)?.HideSoftInputFromWindow(currentFocus.WindowToken, HideSoftInputFlags.None);
            }

            window?.SetSoftInputMode(SoftInput.StateHidden);
        }
    }
}
