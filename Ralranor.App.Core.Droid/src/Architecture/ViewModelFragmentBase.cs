using System.ComponentModel;
using System.Threading.Tasks;
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.DataBinding;
using Ralranor.App.Core.Droid.Contracts;

namespace Ralranor.App.Core.Droid.Architecture
{
    /// <summary>
    /// Base of the app's fragments (tab pages and the like). The fragment is made with its view model;
    /// its view is the layout, bound to the view model through the tagged views.
    /// </summary>
    public abstract class ViewModelFragmentBase<TViewModel> : Fragment, IView<TViewModel>
        where TViewModel : class, IViewModel
    {
        private IBindingManager _bindingManager;
        private View _rootView;

        /// <summary>
        /// Used by Android when it recreates the fragment; the view model is then missing.
        /// </summary>
        protected ViewModelFragmentBase()
        {
            CoreApp = CoreMainActivity.CoreApp;
        }

        protected ViewModelFragmentBase(TViewModel viewModel) : this()
        {
            ViewModel = viewModel;
        }

        public ICoreApp CoreApp { get; set; }

        public TViewModel ViewModel { get; set; }

        public bool IsDialog { get; set; }

        protected abstract int LayoutId { get; }

        protected abstract void OnInitializeView();

        protected abstract void OnViewModelUpdate(string propertyChanged);

        protected TView GetView<TView>(int id) where TView : View => _rootView?.FindViewById<TView>(id);

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            if (ViewModel == null)
            {
                (Activity as IAndroidViewModelActivity)?.FragmentOnCreateFailed();
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            if (ViewModel == null)
            {
                return null;
            }

            _rootView = inflater.Inflate(LayoutId, container, false);
            _bindingManager = ViewBinder.Bind(CoreApp, _rootView, ViewModel);
            OnInitializeView();
            ViewModel.PropertyChanged += OnViewModelPropertyChanged;

            return _rootView;
        }

        public override void OnDestroyView()
        {
            UnbindView();
            base.OnDestroyView();
        }

        /// <summary>
        /// A fragment goes with its page or activity; dismissing it only releases its bindings.
        /// </summary>
        public virtual Task DismissView(bool triggeredByDismissAllViews = false)
        {
            UnbindView();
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

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e) => OnViewModelUpdate(e.PropertyName);
    }
}
