/*
 * Shows a customer notification as a translucent activity bound to ICustomerNotificationViewModel,
 * where the back key closes it only if the view model allows closing without a button press.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Droid.Architecture;

namespace Ralranor.App.Common.Droid.Views.Dialogs
{
    [Activity(ConfigurationChanges = ConfigChanges.UiMode, Theme = "@style/theme_activity_translucent")]
    public class CustomerNotificationView : ViewModelActivityBase<ICustomerNotificationViewModel>
    {
        protected override int LayoutId => Resource.Layout.view_customer_notification;
        protected override int ThemeId => Resource.Style.theme_activity_translucent;

        protected override void OnInitializeView()
        {
        }

        protected override void OnViewModelUpdate(string propertyChanged)
        {
        }

        public override void BackPressed()
        {
            // When DialogClosableWithoutButtonClick is false the back press is swallowed, so the
            // user has to leave through one of the layout's buttons.
            if (ViewModel.DialogClosableWithoutButtonClick)
            {
                base.BackPressed();
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
        }
    }
}
