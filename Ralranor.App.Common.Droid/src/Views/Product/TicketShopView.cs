/*
 * Fragment for the ticket shop. It uses a caller-supplied layout id when one is given and the
 * collapsing-toolbar shop layout otherwise, and it deinitialises its view model once its state has
 * been saved.
 */
using Android.OS;
using Ralranor.App.Common.ProductPresentation;
using Ralranor.App.Core.Droid.Architecture;

namespace Ralranor.App.Common.Droid.Views.Product
{
    public class TicketShopView : ViewModelFragmentBase<ITicketShopViewModel>
    {
        /// <summary>
        /// Null for the one-argument and parameterless constructors, which selects the default
        /// layout.
        /// </summary>
        private readonly int? _layoutId;

        public TicketShopView(ITicketShopViewModel viewModel, int layoutId) : base(viewModel)
        {
            _layoutId = layoutId;
        }

        public TicketShopView(ITicketShopViewModel viewModel) : base(viewModel)
        {
        }

        public TicketShopView()
        {
        }

        protected override int LayoutId => _layoutId ?? Resource.Layout.fragment_ticket_shop_collapsing_toolbar;
        protected override void OnInitializeView()
        {
        }

        protected override void OnViewModelUpdate(string propertyChanged)
        {
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            
            // Runs after the base has saved its state; a null view model is skipped.
            ViewModel?.Deinit();
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
    }
}
