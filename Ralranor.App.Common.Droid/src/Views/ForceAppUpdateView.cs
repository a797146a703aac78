using Android.App;
using Android.Content.PM;
using Android.OS;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Droid.Architecture;

namespace Ralranor.App.Common.Droid.Views
{
    /// <summary>
    /// View for the update service
    /// Displays a popup indicating the need to update the app
    /// </summary>
    [Activity(
        Theme = "@style/theme_activity_translucent",
        ConfigurationChanges = ConfigChanges.UiMode)]
    public class ForceAppUpdateView : ViewModelActivityBase<IForceAppUpdateViewModel>
    {
        #region Properties

        /// <summary>
        /// Uses the base class layout lookup instead of a fixed layout resource.
        /// </summary>
        protected override int LayoutId
        {
            get =>
                base.GetLayoutId();
        }

        protected override int ThemeId =>
            Resource.Style.theme_activity_translucent;

        #endregion Properties


        #region Methods

        /// <summary>
        /// Handles the back button only if the view model is user dismissable
        /// </summary>
        public override void BackPressed()
        {
            // A non-dismissable update prompt swallows the back press so the user cannot leave it.
            if (ViewModel.IsUserDismissable)
            {
                base.BackPressed();
            }
        }

        /// <summary>Called when the activity is starting.</summary>
        /// <param name="bundle">The previously saved state of the activity, or null if it's a fresh start.</param>
        /// <remarks>This is where you should perform one-time initialization like binding data,
        /// creating services, etc. The default implementation automatically restores the view state.</remarks>
        protected override void OnCreate(Bundle bundle)
        {
            // Nothing is added on top of the base start-up.
            base.OnCreate(bundle);
        }

        /// <summary>
        /// Lets the view do whatever it wants as soon as the ViewModel is set
        /// </summary>
        protected override void OnInitializeView()
        {
        }

        /// <summary>
        /// Called when the view model has changed
        /// </summary>
        protected override void OnViewModelUpdate(string propertyChanged)
        {
        }

        #endregion Methods
    }
}
