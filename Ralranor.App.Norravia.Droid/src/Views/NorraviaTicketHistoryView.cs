/*
 * Shows the ticket history with a search field and drives the view model's search commands from
 * focus and keyboard visibility. A global layout listener on the history layout compares the root
 * height with the visible window frame to detect the soft keyboard. It calls StartSearchCommand
 * when the keyboard appears and EndSearchCommand when it disappears. Scrolling the search field
 * out of sight closes the keyboard. A delete button, shown only while the field has focus, clears
 * focus and the keyboard before running TopRightButtonCommand.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.CoordinatorLayout.Widget;
using Google.Android.Material.TextField;
using Ralranor.App.Norravia.ViewModels;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Droid.Architecture;
using Ralranor.App.Core.Droid.Utilities;
using System;
using Build = Android.OS.Build;

namespace Ralranor.App.Norravia.Droid.Views
{
    [Activity(Theme = "@style/theme_activity_translucent", ConfigurationChanges = ConfigChanges.UiMode)]
    public class NorraviaTicketHistoryView : ViewModelActivityBase<INorraviaTicketHistoryViewModel>,
        IOnKeyboardVisibilityListener, ViewTreeObserver.IOnGlobalLayoutListener
    {
        #region Fields

        private const int _defaultKeyboardHeightDP = 100;

        /// <summary>
        /// Threshold for treating the hidden part of the screen as a keyboard: 100 dp, plus 48 dp
        /// from Lollipop on, so 148 dp on those versions.
        /// </summary>
        private readonly int _estimatedKeyboardDP = _defaultKeyboardHeightDP +
            (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop ? 48 : 0);

        private readonly Android.Graphics.Rect _rect = new Android.Graphics.Rect();

        /// <summary>
        /// Last reported keyboard state; it starts false, so a first layout without a keyboard
        /// reports nothing.
        /// </summary>
        private bool _alreadyOpen;
        private View _parentView;
        private ImageButton _deleteImageButton;
        private TextInputEditText _textInputField;

        private CoordinatorLayout _cl;
        private TextInputEditText _searchEditText;
        #endregion Fields

        #region Properties

        protected override int LayoutId => Resource.Layout.view_ticket_history_norravia;

        #endregion Properties

        #region Methods

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            _deleteImageButton = FindViewById<ImageButton>(Resource.Id.deletesearchInputButton);
            _textInputField = FindViewById<TextInputEditText>(Resource.Id.searchInputField);

            _textInputField.FocusChange += TextInputFieldFocusChange;
            _deleteImageButton.Click += DeleteImageButtonClick;

            _deleteImageButton.Visibility = ViewStates.Invisible;

            // Passes this activity as the listener; the layout listener is attached only if the
            // history layout is found.
            SetKeyboardVisibilityListener(this);
        }

        private void DeleteImageButtonClick(object sender, EventArgs e)
        {
            // The keyboard is hidden and focus cleared only when the field is empty or whitespace;
            // losing focus raises FocusChange, which hides this button again.
            if (string.IsNullOrWhiteSpace(_textInputField.Text))
            {
                // close soft keyboard
                var imm = (Android.Views.InputMethods.InputMethodManager)GetSystemService(Android.Content.Context.InputMethodService);
                if (imm != null && CurrentFocus != null)
                {
                    imm.HideSoftInputFromWindow(CurrentFocus.WindowToken, 0);
                }

                // clear technical focus state of search input field
                _textInputField.ClearFocus();
            }

            ViewModel.TopRightButtonCommand.Execute();
        }

        private void TextInputFieldFocusChange(object sender, View.FocusChangeEventArgs e)
        {
            // Runs StartSearchCommand both on gaining and on losing focus; the null check skips it
            // when the command is unset.
            _deleteImageButton.Visibility = e.HasFocus ? ViewStates.Visible : ViewStates.Invisible;

            ViewModel.StartSearchCommand?.Execute();
        }

        private void SetKeyboardVisibilityListener(IOnKeyboardVisibilityListener onKeyboardVisibilityListener)
        {
            var parentView = (ViewGroup)FindViewById(Resource.Id.ticket_history_layout);
            if (parentView != null)
            {
                _parentView = parentView;
                _parentView.ViewTreeObserver.AddOnGlobalLayoutListener(this);
            }
        }

        public void OnGlobalLayout()
        {
            if (_parentView != null)
            {
                // Convert the dp to pixels
                int estimatedKeyboardHeight = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip,
                                                                            _estimatedKeyboardDP,
                                                                            _parentView.Resources.DisplayMetrics);

                // Conclude whether the keyboard is shown or not
                _parentView.GetWindowVisibleDisplayFrame(_rect);

                // Worked example: a root height of 2000 px and a visible frame of 1200 px give a
                // difference of 800; at density 3, 148 dp is 444 px, so the keyboard counts as
                // shown.
                var heightDiff = _parentView.RootView.Height - (_rect.Bottom - _rect.Top);
                var isShown = heightDiff >= estimatedKeyboardHeight;

                // Only changes of state are reported, because the global layout event fires on
                // every layout pass.
                if (isShown == _alreadyOpen)
                {
                    return;
                }
                _alreadyOpen = isShown;

                // Inform listener about visibility change
                OnVisibilityChanged(isShown);
            }
        }

        public void OnVisibilityChanged(bool visible)
        {
            if (visible)
            {
                ViewModel.StartSearchCommand.Execute();
            }
            else
            {
                ViewModel.EndSearchCommand.Execute();
            }
        }

        protected override void OnInitializeView()
        {
            InitializeToolbar(true);

            _searchEditText = FindViewById<TextInputEditText>(Resource.Id.searchInputField);
            _cl = FindViewById<CoordinatorLayout>(Resource.Id.ticket_history_layout);
            _cl.ViewTreeObserver.ScrollChanged += OnScrollChanged;
        }

        protected override void OnViewModelUpdate(string propertyChanged)
        {
        }
        private void OnScrollChanged(object sender, System.EventArgs e)
        {
            Android.Graphics.Rect r = new Android.Graphics.Rect();
            _cl.GetHitRect(r);
            // GetLocalVisibleRect returns false when no part of the search field is visible on
            // screen, and only then is the keyboard closed.
            var isVisible = _searchEditText.GetLocalVisibleRect(r);
            if (!isVisible)
            {
                AndroidKeyboardHelper.CloseKeyboard(this.CurrentFocus, this, this.Window);
            }
        }
        #endregion Methods
    }

    #region Keyboard visibility listener interface
    public interface IOnKeyboardVisibilityListener
    {
        void OnVisibilityChanged(bool visible);
    }
    #endregion
}
