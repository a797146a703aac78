/*
 * Android activity for a registration follow-up step. The shared view-model activity base supplies
 * the lifecycle and binding, and this class only picks the layout and sets up the toolbar.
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
    /// Registration follow-up screen on the generic menu items layout. It has no SingleTask mode,
    /// unlike login and registration.
    /// </summary>
    [Activity(Theme = "@style/theme_activity_translucent", WindowSoftInputMode = Android.Views.SoftInput.StateHidden, ConfigurationChanges = ConfigChanges.UiMode)]
    public class NorraviaRegistrationFollowUpView : ViewModelActivityBase<INorraviaRegistrationFollowUpViewModel>
    {
        #region Properties

        /// <summary>
        /// The layout resolves through the static import of the common library's resource class,
        /// not through this app's own Resource class.
        /// </summary>
        protected override int LayoutId => Layout.view_generic_menu_items;

        #endregion Properties

        #region Methods

        protected override void OnInitializeView()
        {
            InitializeToolbar(true);
        }

        /// <summary>
        /// Left empty, so no view model property change updates the view here.
        /// </summary>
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
