/*
 * Shows the ticket history with a toolbar back button and a search field. The keyboard follows the
 * view model's search mode: turning search on opens it on the search field, and turning search off
 * closes it. A scroll listener on the coordinator layout also closes the keyboard once the search
 * field has scrolled completely out of view.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.CoordinatorLayout.Widget;
using Google.Android.Material.TextField;
using System;
using Ralranor.App.Core.Droid.Adapter;
using Ralranor.App.Core.Droid.Architecture;
using Ralranor.App.Core.Droid.Utilities;
using Ralranor.App.Common.ViewModels;
using static Android.Views.View;

namespace Ralranor.App.Common.Droid.Views
{
    [Activity(ConfigurationChanges = ConfigChanges.UiMode, Theme = "@style/theme_activity_translucent")]
    public class TicketHistoryView : ViewModelActivityBase<ITicketHistoryViewModel>
    {
        private CoordinatorLayout _cl;
        private TextInputEditText _searchEditText;

        protected override int LayoutId => GetLayoutId();

        protected override void OnInitializeView()
        {
            InitializeToolbar(isBackButtonEnabled: true);
            _searchEditText = FindViewById<TextInputEditText>(Resource.Id.SearchEditText);
            _cl = FindViewById<CoordinatorLayout>(Resource.Id.CLTest);
            _cl.ViewTreeObserver.ScrollChanged += OnScrollChanged;
        }

        protected override void OnViewModelUpdate(string propertyChanged)
        {
            if (propertyChanged == nameof(ViewModel.IsSearchModeActive))
            {
                if (ViewModel.IsSearchModeActive == false)
                {
                    // Closing acts on whichever view currently has focus, while opening targets
                    // the search field directly.
                    AndroidKeyboardHelper.CloseKeyboard(this.CurrentFocus, this, this.Window);
                }
                else
                {
                    AndroidKeyboardHelper.OpenKeyboard(_searchEditText, this);
                }
            }
        }

        private void OnScrollChanged(object sender, EventArgs e)
        {
            // The hit rect only fills a scratch Rect. GetLocalVisibleRect overwrites it with the
            // field's visible part and returns false when none of the field is visible.
            var rect = new Rect();
            _cl.GetHitRect(rect);
            if (_searchEditText.GetLocalVisibleRect(rect) == false)
            {
                AndroidKeyboardHelper.CloseKeyboard(this.CurrentFocus, this, this.Window);
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
        }
    }
}
