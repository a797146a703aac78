/*
 * Fragment that lists the wallet view model's tickets in a RecyclerView once its view has been
 * created, with a TicketViewHolder built for each item view.
 */
using Android.Views;
using Ralranor.App.Common.Droid.Utilities;
using Ralranor.App.Common.Utilities;
using Ralranor.App.Common.ViewModels;
using Ralranor.App.Core.Droid.Architecture;
using Ralranor.App.Core.Droid.Widget;
using Ralranor.App.Module.Firebase.Droid;


namespace Ralranor.App.Norravia.Droid.Views
{
    public class NorraviaWalletView : ViewModelFragmentBase<IWalletViewModel>
    {
        /// <summary>
        /// Public so other code can reach the adapter; it is not replaced when the list view is not
        /// found.
        /// </summary>
        public CustomRecyclerViewAdapter Adapter;

        public NorraviaWalletView(IWalletViewModel viewModel) : base(viewModel)
        { }

        protected override int LayoutId => Resource.Layout.view_wallet_norravia;

        protected override void OnInitializeView()
        {
        }

        protected override void OnViewModelUpdate(string propertyChanged)
        {
        }

        private void DisplayTickets()
        {
            var productList = GetView<RecyclerView>(Resource.Id.activeProductListView);

            if (productList != null)
            {
                // A new adapter is made each time the fragment's view is created; the factory
                // gives every view holder the core app, the item view and its view model.
                Adapter = new CustomRecyclerViewAdapter(CoreApp, ViewModel.Tickets, ViewModel, (view, viewModel) =>
                    {
                        return new Utilities.TicketViewHolder(CoreApp, view, viewModel);
                    });

                productList.Adapter = Adapter;
            }
        }

        public override void OnViewCreated(View view, Android.OS.Bundle savedInstanceState)
        {
            DisplayTickets();
        }
    }
}
