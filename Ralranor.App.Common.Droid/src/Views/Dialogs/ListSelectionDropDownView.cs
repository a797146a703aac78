/*
 * Reuses the list selection dialog with a drop-down layout. It shows either a spinner or a
 * recycler view, depending on whether the view model asks for a picker.
 */
using Android.App;
using Android.Content.PM;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Droid.Widget;
using ViewState = Android.Views.ViewStates;

namespace Ralranor.App.Common.Droid.Views.Dialogs
{
    [Activity(Theme = "@style/theme_activity_translucent", ConfigurationChanges = ConfigChanges.UiMode)]
    public class ListSelectionDropDownView : DefaultListSelectionDialogView
    {
        /// <summary>
        /// Replaces the base layout with one that contains both the spinner and the recycler view.
        /// </summary>
        protected override int LayoutId => Resource.Layout.view_list_selection_drop_down;
        protected override bool CloseWithBackButton => true;

        protected override void OnInitializeView()
        {
            base.OnInitializeView();

            // If the view model does not implement the drop-down interface, neither control's
            // visibility is changed.
            if (ViewModel is IListSelectionDropDownViewModel listSelectionDropDownViewModel)
            {
                // Only one of the two controls is made visible here; the other keeps the
                // visibility it has in the layout.
                if (listSelectionDropDownViewModel.IsPickerView)
                {
                    FindViewById<Spinner>(Resource.Id.DropDownSpinner).Visibility = ViewState.Visible;
                }
                else
                {
                    FindViewById<RecyclerView>(Resource.Id.DropDownRecyclerView).Visibility = ViewState.Visible;
                }
            }
        }

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
        }
    }
}
