/*
 * Registers a translucent-themed activity that reuses the shared list-selection dialog, giving it
 * the single-choice request-parameter layout and not letting the back button close it.
 */
using Android.App;
using Android.OS;
using Ralranor.App.Common.Droid.Views.Dialogs;

namespace Ralranor.App.Common.Enquiry.Droid.Views
{
    [Activity(Theme = "@style/theme_activity_translucent")]
    public class ListSelectionDialogSingleRequestParamView : DefaultListSelectionDialogView
    {
        protected override int LayoutId => Resource.Layout.view_list_selection_single_request_param;
        protected override bool CloseWithBackButton => false;

        /// <summary>
        /// Only forwards to the base, so creation is handled by DefaultListSelectionDialogView.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
        }
    }
}
