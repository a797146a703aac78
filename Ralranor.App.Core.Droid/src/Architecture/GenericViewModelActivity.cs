/*
 * Default activity that hosts any view model registered through AddModelToGenericViewAssociation.
 * It asks the presenter service for the layout on every LayoutId read, sets up the toolbar, and
 * ignores property changes.
 */
using Android.App;
using Android.Content.PM;
using AndroidX.AppCompat.App;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Droid.Contracts;
using Ralranor.App.Core.Droid.Utilities;
using Ralranor.App.Core.Droid.Widget;
using Ralranor.App.Core.Logging;

namespace Ralranor.App.Core.Droid.Architecture
{
    /// <summary>
    /// Handling UiMode itself means a night-mode switch does not recreate the activity.
    /// </summary>
    [Activity(Theme = "@style/theme_activity_translucent",  ConfigurationChanges = ConfigChanges.UiMode)]
    public class GenericViewModelActivity : ViewModelActivityBase<IViewModel>
    {
        protected override int LayoutId => CoreApp.GetService<IAndroidPresenter>().GetActivityLayout(ViewModel);

        protected override void OnInitializeView()
        {
            InitializeToolbar(true);
        }

        protected override void OnViewModelUpdate(string propertyChanged)
        {
        }

        /// <summary>
        /// Prefixes the first 20 characters of the base string to the resolved layout id.
        /// </summary>
        public override string ToString()
        {
            return base.ToString().Substring(0, 20) + "Layout " + LayoutId.ToString();
        }
    }
}
