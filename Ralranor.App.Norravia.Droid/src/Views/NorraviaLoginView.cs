/*
 * Hosts the login view model in a translucent single-task activity that opens with the soft
 * keyboard hidden.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Ralranor.App.Norravia.ViewModels;
using static Ralranor.App.Common.Droid.Resource;
using Ralranor.App.Core.Droid.Architecture;

namespace Ralranor.App.Norravia.Droid.Views
{
    /// <summary>
    /// UiMode in ConfigurationChanges keeps the activity alive across light and dark mode switches
    /// instead of recreating it.
    /// </summary>
    [Activity(Theme = "@style/theme_activity_translucent", WindowSoftInputMode = Android.Views.SoftInput.StateHidden, LaunchMode = LaunchMode.SingleTask, ConfigurationChanges = ConfigChanges.UiMode)]
    public class NorraviaLoginView : ViewModelActivityBase<INorraviaLoginViewModel>
    {
        #region Properties

        /// <summary>
        /// The layout comes from the shared Common resources through the static using, not from
        /// this project's Resource class.
        /// </summary>
        protected override int LayoutId => Layout.view_generic_menu_items;

        #endregion Properties

        #region Methods

        protected override void OnInitializeView()
        {
            InitializeToolbar(true);
        }

        protected override void OnViewModelUpdate(string propertyChanged)
        {
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
        }

        #endregion Methods
    }
}
