/*
 * Shows a product in a translucent activity whose layout comes from GetLayoutId, with a toolbar
 * that has no back button.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Ralranor.App.Common.ProductPresentation.ProductDialog;
using Ralranor.App.Core.Droid.Architecture;

namespace Ralranor.App.Common.Droid.Views.Product
{
    [Activity(ConfigurationChanges = ConfigChanges.UiMode, Theme = "@style/theme_activity_translucent")]
    public class ProductDisplayView : ViewModelActivityBase<IProductDisplayViewModel>
    {
        protected override int LayoutId => GetLayoutId();

        protected override void OnInitializeView()
        {
            InitializeToolbar(isBackButtonEnabled: false);
            // Blanks the action bar title so the toolbar shows no activity label.
            SupportActionBar.Title = "";
        }

        protected override void OnViewModelUpdate(string propertyChanged)
        {
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
        }
    }
}
