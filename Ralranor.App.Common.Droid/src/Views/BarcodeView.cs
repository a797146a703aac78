/*
 * Shows a barcode screen as a translucent activity backed by an IBarcodeViewModel, inflating the
 * view_barcode layout and adding a toolbar with a close image.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Views;
using AndroidX.AppCompat.Widget;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.DataBinding;
using Ralranor.App.Core.Droid.Architecture;
using Ralranor.App.Core.Droid.Widget;
using Ralranor.App.Module.VasWebApi.Contracts;

namespace Ralranor.App.Common.Droid.Views
{
    [Activity(Theme = "@style/theme_activity_translucent",
        ConfigurationChanges = ConfigChanges.UiMode)]
    public class BarcodeView : ViewModelActivityBase<IBarcodeViewModel>
    {
        protected override int LayoutId => Resource.Layout.view_barcode;

        protected override void OnInitializeView()
        {
            base.InitializeToolbar(showCloseImage: true);
            if (ViewModel.TargetSystem == TargetSystem.Mail)
            {
                // FLAG_SECURE keeps this window out of screenshots and screen recordings; it is
                // set only when the view model targets Mail, and other target systems leave the
                // window unflagged.
                Window.SetFlags(WindowManagerFlags.Secure, WindowManagerFlags.Secure);
            }
        }

        /// <summary>
        /// Property changes from the view model are ignored here.
        /// </summary>
        protected override void OnViewModelUpdate(string propertyChanged)
        {
        }
    }
}
