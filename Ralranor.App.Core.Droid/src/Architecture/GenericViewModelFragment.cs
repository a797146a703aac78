/*
 * Fragment counterpart of the generic activity, with its layout resolved per view model through
 * the presenter service and no view or property-change handling of its own.
 */
using Ralranor.App.Core.Architecture;
using Ralranor.App.Core.Droid.Contracts;

namespace Ralranor.App.Core.Droid.Architecture
{
    public class GenericViewModelFragment : ViewModelFragmentBase<ViewModel>
    {
        public GenericViewModelFragment(ViewModel viewModel) : base(viewModel)
        {
        }
        /// <summary>
        /// Android recreates fragments through a public parameterless constructor.
        /// </summary>
        public GenericViewModelFragment() : base()
        {
        }

        protected override int LayoutId => CoreApp.GetService<IAndroidPresenter>().GetActivityLayout(ViewModel);

        protected override void OnInitializeView()
        {
        }

        protected override void OnViewModelUpdate(string propertyChanged)
        {
        }
    }
}
