/*
 * Registers a translucent-themed activity that reuses the shared list-selection dialog, giving it
 * the multiple-choice request-parameter layout and not letting the back button close it.
 */
using Android.App;
using Android.OS;
using Ralranor.App.Common.Droid.Views.Dialogs;

namespace Ralranor.App.Common.Enquiry.Droid.Views
{
    [Activity(Theme = "@style/theme_activity_translucent")]
    public class ListSelectionDialogMultipleChoiceRequestParamView : DefaultListSelectionDialogView
    {
        protected override int LayoutId => Resource.Layout.view_list_selection_multiple_choice_request_param;
        protected override bool CloseWithBackButton => false;

        /// <summary>
        /// Only forwards to the base, so all creation logic stays in
        /// DefaultListSelectionDialogView.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
        }
    }
}
