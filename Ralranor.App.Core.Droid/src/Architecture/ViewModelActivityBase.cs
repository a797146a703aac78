using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.AppCompat.App;
using AndroidX.Core.Content;
using Ralranor.Api.Core.Extensions;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.DataBinding;
using Ralranor.App.Core.Droid.Contracts;
using Permission = Android.Content.PM.Permission;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace Ralranor.App.Core.Droid.Architecture
{
    /// <summary>
    /// Base of the app's activities. The presenter starts one with its presentation's Guid in the
    /// intent; the activity takes that presentation's view model, shows its layout, binds the layout's
    /// tagged views to the view model and hands itself to the presentation.
    /// </summary>
    public abstract class ViewModelActivityBase<TViewModel> : AppCompatActivity, IView<TViewModel>, IAndroidViewModelActivity
        where TViewModel : IViewModel
    {
        private IBindingManager _bindingManager;
        private bool _firstLayoutFinished;

        protected ViewModelActivityBase()
        {
            CoreApp = CoreMainActivity.CoreApp;
        }

        public ICoreApp CoreApp { get; set; }

        public TViewModel ViewModel { get; set; }

        public ActivityPresentation Presentation { get; private set; }

        public bool IsDialog { get; set; }

        public event EventHandler<PermissionRequestResultEventArgs> RequestPermissionsResult;

        public event EventHandler<ActivityResultEventArgs> ActivityResultEvent;

        /// <summary>
        /// The layout the activity shows.
        /// </summary>
        protected abstract int LayoutId { get; }

        /// <summary>
        /// The app's theme unless the activity names its own.
        /// </summary>
        protected virtual int ThemeId => (CoreApp?.Current as IAndroidApp)?.ThemeResourceId ?? 0;

        /// <summary>
        /// True to have OnFirstLayoutFinished called after the first layout pass.
        /// </summary>
        protected virtual bool UsesLayoutFinishedListener => false;

        /// <summary>
        /// Lets the view do whatever it wants as soon as the view model is set and bound.
        /// </summary>
        protected abstract void OnInitializeView();

        /// <summary>
        /// Called with the name of each view model property that changes.
        /// </summary>
        protected abstract void OnViewModelUpdate(string propertyChanged);

        protected virtual void OnFirstLayoutFinished()
        {
        }

        /// <summary>
        /// Set before OnCreate by an activity whose back key comes as the system's predictive back
        /// gesture: the gesture then reaches BackPressed through the activity's back dispatcher.
        /// </summary>
        protected bool EnablePredictiveBackGesture { get; set; }

        /// <summary>
        /// Called before the layout is set, for window flags.
        /// </summary>
        protected virtual void AddFlagsToWindow()
        {
        }

        /// <summary>
        /// The layout the presenter associates with the view model.
        /// </summary>
        protected int GetLayoutId() => CoreApp.GetService<IAndroidPresenter>().GetActivityLayout(ViewModel);

        protected TView GetView<TView>(int id) where TView : View => FindViewById<TView>(id);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            if (ThemeId != 0)
            {
                SetTheme(ThemeId);
            }

            base.OnCreate(savedInstanceState);

            if (EnablePredictiveBackGesture)
            {
                OnBackPressedDispatcher.AddCallback(this, new BackPressedCallback(BackPressed));
            }

            // Android recreates an activity after the process was ended; without the app and the
            // presentation from the intent there is nothing to show.
            var presenter = CoreApp?.GetService<IAndroidPresenter>();
            if (presenter == null
                || !Guid.TryParse(Intent?.GetStringExtra(AndroidPresenter.GuidIntentKey), out var guid)
                || !presenter.CheckPresentationGuid(guid))
            {
                Finish();
                return;
            }

            Presentation = presenter.GetPresentationFromGuid(guid);
            ViewModel = (TViewModel)Presentation.ViewModel;

            RequestedOrientation = ActivitySettings.Orientation;
            Window.SetSoftInputMode(ActivitySettings.Input);
            AddFlagsToWindow();

            SetContentView(LayoutId);

            if (UsesLayoutFinishedListener)
            {
                Window.DecorView.ViewTreeObserver.GlobalLayout += OnGlobalLayout;
            }

            _bindingManager = ViewBinder.Bind(CoreApp, Window.DecorView, ViewModel);
            OnInitializeView();
            ViewModel.PropertyChanged += OnViewModelPropertyChanged;

            Presentation.PresentationTaskCompletionSource.TrySetResult(this);
        }

        /// <summary>
        /// The activity is in front again, which is what the presenter waits for after the dialog above
        /// it was dismissed.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            Presentation?.DismissTaskCompletionSource.TrySetResult(true);
        }

        protected override void OnDestroy()
        {
            UnbindView();
            base.OnDestroy();
        }

        /// <summary>
        /// Shows the layout's toolbar (the presenter's ToolBarResourceId) as the action bar, with a back
        /// or close button that acts as the back key.
        /// </summary>
        protected void InitializeToolbar(bool isBackButtonEnabled = false, bool showCloseImage = false)
        {
            var toolbarId = (CoreApp.GetService<IAndroidPresenter>() as AndroidPresenter)?.ToolBarResourceId ?? 0;
            var toolbar = FindViewById<Toolbar>(toolbarId);
            if (toolbar == null)
            {
                return;
            }

            SetSupportActionBar(toolbar);
            SupportActionBar.Title = ViewModel?.Title;
            SupportActionBar.SetDisplayHomeAsUpEnabled(isBackButtonEnabled || showCloseImage);
            if (showCloseImage)
            {
                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.abc_ic_clear_material);
            }

            if (ActivitySettings.ToolbarForegroundColorResourceId != 0)
            {
                toolbar.SetTitleTextColor(ContextCompat.GetColor(this, ActivitySettings.ToolbarForegroundColorResourceId));
            }

            if (ActivitySettings.ToolbarBackgroundColorResourceId != 0)
            {
                toolbar.SetBackgroundColor(new Android.Graphics.Color(ContextCompat.GetColor(this, ActivitySettings.ToolbarBackgroundColorResourceId)));
            }

            toolbar.NavigationClick += (sender, args) => BackPressed();
        }

        public override void OnBackPressed() => BackPressed();

        /// <summary>
        /// The back key: a dialog is dismissed through the presenter, which asks its view model first;
        /// the main view stays.
        /// </summary>
        public virtual void BackPressed()
        {
            if (IsDialog)
            {
                CoreApp.GetService<IPresenter>().DismissDialogAsync(ViewModel).DoNotWait(CoreApp.AppLog);
            }
        }

        public virtual Task DismissView(bool triggeredByDismissAllViews = false)
        {
            UnbindView();
            Finish();
            return Task.CompletedTask;
        }

        public void UnbindView()
        {
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= OnViewModelPropertyChanged;
            }

            _bindingManager?.UnBind();
        }

        /// <summary>
        /// A hosted fragment lost its view model (the process was ended), so the screen cannot go on.
        /// </summary>
        public void FragmentOnCreateFailed() => Finish();

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            RequestPermissionsResult?.Invoke(this, new PermissionRequestResultEventArgs(requestCode, permissions, grantResults));
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            ActivityResultEvent?.Invoke(this, new ActivityResultEventArgs(requestCode, resultCode, data));
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e) => OnViewModelUpdate(e.PropertyName);

        private sealed class BackPressedCallback : AndroidX.Activity.OnBackPressedCallback
        {
            private readonly Action _backPressed;

            public BackPressedCallback(Action backPressed) : base(true)
            {
                _backPressed = backPressed;
            }

            public override void HandleOnBackPressed() => _backPressed();
        }

        private void OnGlobalLayout(object sender, EventArgs e)
        {
            if (_firstLayoutFinished)
            {
                return;
            }

            _firstLayoutFinished = true;
            Window.DecorView.ViewTreeObserver.GlobalLayout -= OnGlobalLayout;
            OnFirstLayoutFinished();
        }
    }
}
