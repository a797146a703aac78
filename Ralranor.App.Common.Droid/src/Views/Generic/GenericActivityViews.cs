/*
 * Two generic activities that take their layout from GetLayoutId and set up a toolbar with a back
 * button. They differ only in how the soft keyboard behaves when they open.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Text;
using Android.Views;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Droid.Architecture;

namespace Ralranor.App.Common.Droid.Views.Generic
{
    /// <summary>
    /// AdjustResize shrinks the window to make room for the keyboard, and StateHidden keeps the
    /// keyboard closed on entry. UiMode changes are handled without recreating the activity.
    /// </summary>
    [Activity(ConfigurationChanges = ConfigChanges.UiMode, Theme = "@style/theme_activity_translucent", WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateHidden)]
    public class GenericAdjustResizeActivity : ViewModelActivityBase<IViewModel>
    {
        protected override int LayoutId => GetLayoutId();

        protected override void OnInitializeView()
        {
            InitializeToolbar(isBackButtonEnabled: true);
        }

        protected override void OnViewModelUpdate(string propertyChanged)
        {
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
        }
    }

    /// <summary>
    /// StateVisible opens the keyboard on entry. This variant declares no ConfigurationChanges, so
    /// a UI mode switch recreates it.
    /// </summary>
    [Activity(Theme = "@style/theme_activity_translucent", 
                WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateVisible)]
    public class GenericKeyboardOpenedActivity : ViewModelActivityBase<IViewModel>
    {
        protected override int LayoutId => GetLayoutId();

        protected override void OnInitializeView()
        {
            InitializeToolbar(isBackButtonEnabled: true);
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
