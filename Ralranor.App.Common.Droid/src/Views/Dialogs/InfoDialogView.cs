/*
 * Shows an info dialog as a non-modal window pinned to the bottom of the screen, and closes it
 * through the view model's close command when the user touches outside it. OnInitializeView sizes
 * the window to the full screen width and moves it vertically according to the view model's
 * YPosition. It reads the screen size from WindowMetrics on API 30 and later and from
 * DisplayMetrics on older versions.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Util;
using Android.Views;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Droid.Architecture;

namespace Ralranor.App.Common.Droid.Views.Dialogs
{
    [Activity(ConfigurationChanges = ConfigChanges.UiMode, Theme = "@style/theme_activity_info_dialog")]
    public class InfoDialogView : ViewModelActivityBase<IInfoDialogViewModel>
    {
        protected override int LayoutId => Resource.Layout.view_info_dialog;
        protected override int ThemeId => Resource.Style.theme_activity_info_dialog;
        protected override bool UsesLayoutFinishedListener => true;

        public override bool OnTouchEvent(MotionEvent e)
        {
            // Outside events only arrive because AddFlagsToWindow sets WatchOutsideTouch.
            // NotTouchModal lets the touch itself pass to the window behind, and consuming the
            // event here closes the dialog.
            if (e.Action == MotionEventActions.Outside)
            {
                ViewModel.CloseDialogCommand.Execute();
                return true;
            }
            return base.OnTouchEvent(e);
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
        }

        protected override void AddFlagsToWindow()
        {
            this.Window.SetFlags(WindowManagerFlags.NotTouchModal, WindowManagerFlags.NotTouchModal);
            this.Window.SetFlags(WindowManagerFlags.WatchOutsideTouch, WindowManagerFlags.WatchOutsideTouch);
        }

        protected override void OnFirstLayoutFinished()
        {
           
        }

        protected override void OnInitializeView()
        {
            Window.SetGravity(GravityFlags.Bottom);
            int width;
            int height;

            DisplayMetrics metrics = new DisplayMetrics();
            // CurrentWindowMetrics exists from API 30 (R). Older versions fall back to the
            // DefaultDisplay metrics.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.R)
            {
                var windowMetrics = WindowManager.CurrentWindowMetrics;
                width = windowMetrics.Bounds.Width();
                height = windowMetrics.Bounds.Height();
            }
            else
            {
                WindowManager.DefaultDisplay.GetMetrics(metrics);
                width = metrics.WidthPixels;
                height = metrics.HeightPixels;
            }
            WindowManagerLayoutParams param = Window.Attributes;

            param.Width = width;
            param.X = 0;

            // A YPosition of -1 leaves the window's current Y offset as it is.
            if (ViewModel.YPosition == -1)
            {
                param.Y = param.Y;
            }
            else
            {
                // Otherwise the offset grows by the distance from YPosition to the bottom of the
                // screen. For example, height 2000 and YPosition 1500 add 500. With bottom
                // gravity, a positive Y lifts the window by that much.
                param.Y = param.Y + (height - ViewModel.YPosition);
            }
        }

        protected override void OnViewModelUpdate(string propertyChanged)
        {
        }
    }
}
